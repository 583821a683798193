/*
 * Keeps four pools of reusable fish: blue, green, gold and puffer. Start sizes each pool at twice
 * its pre-count and prepopulates it, so inactive objects exist before play. A spawn reuses a
 * pooled object or instantiates a new one, poses it for the chosen side, gives it an upward
 * velocity kick and raises the static fishCount. An unspawn deactivates the object, stops it,
 * pushes it back and lowers the count. FishControl compares fishCount with acceptFishCount before
 * spawning more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishObjectPool : MonoBehaviour {
	/// <summary>
	/// These pre-counts set how many objects of each kind Start builds and then parks inactive.
	/// Each pool's initial capacity is twice its pre-count, so green with 2 gets capacity 4.
	/// </summary>
	public int pufferFishPreCount = 1;
	public int goldFishPreCount = 1;
	public int blueFishPreCount = 1;
	public int greenFishPreCount = 2;
	//각기 물고기들을 찾아야 하므로
	public GameObject pufferFish;
	public GameObject goldFish;
	public GameObject blueFish;
	public GameObject greenFish;
	/// <summary>
	/// Set by FishPool. SpawnBlueFish instantiates from this, so FishPool must run before any
	/// spawn.
	/// </summary>
	GameObject blueFishPrefab;
	/// <summary>
	/// Inactive blue fish ready for reuse. As a stack, the most recently returned fish is handed
	/// out first.
	/// </summary>
	Stack availableBuleFish;
	/// <summary>
	/// Every blue fish ever instantiated, active or pooled. Only new instances are added, and only
	/// ClearFishes reads the list.
	/// </summary>
	ArrayList blueFishAll;
	GameObject greenFishPrefab;
	Stack availableGreenFish;
	ArrayList greenFishAll;
	GameObject goldFishPrefab;
	Stack availableGoldFish;
	ArrayList goldFishAll;
	GameObject pufferFishPrefab;
	Stack availablePufferFish;
	ArrayList pufferFishAll;
	/// <summary>
	/// Counts fish currently out of the pools across all four kinds. It is static, so it is shared
	/// by every instance and outlives a scene, and Start sets it back to 0.
	/// </summary>
	public static int fishCount = 0;
	/// <summary>
	/// Cycle state for GetFishPosition, stepping through 0 to 3.
	/// </summary>
	int bonusFishPosition = 0;
	
	// Use this for initialization
	void Start () {
		// For each kind, FishPool must come before PrePopulate, because prepopulating spawns from
		// the prefab and uses the stack that FishPool creates.
		FishPool(blueFish, blueFishPreCount * 2, false, "blueFish");
		PrePopulate(blueFishPreCount, "blueFish");
		
		FishPool(greenFish, greenFishPreCount * 2, false, "greenFish");
		PrePopulate(greenFishPreCount, "greenFish");
		
		FishPool(goldFish, goldFishPreCount * 2, false, "goldFish");
		PrePopulate(goldFishPreCount, "goldFish");
		
		FishPool(pufferFish, pufferFishPreCount * 2, false, "pufferFish");
		PrePopulate(pufferFishPreCount, "pufferFish");
		
		// Prepopulation already nets to zero, since there are count spawns and count unspawns.
		// This line also discards any value left over from a previous scene.
		fishCount = 0;
	}
	
	/// <summary>
	/// Assigns the prefab and creates the stack and list for one kind. If initialCapacity is zero
	/// or negative, default-sized collections are made. An unknown kind string matches no case and
	/// changes nothing.
	/// </summary>
	public void FishPool(GameObject obj, int initialCapacity, bool setActiveFish, string fishKinds) {
		switch(fishKinds) {
		case "blueFish" :
			blueFishPrefab = obj;	// 기본으로 만들 게임오브젝트
			if(initialCapacity > 0) {
				availableBuleFish = new Stack(initialCapacity);	// 만들어진 게 담을 보관장소
				blueFishAll = new ArrayList(initialCapacity);  // 전체 만들어진 게 담을 보관장소
			}
			else {
				availableBuleFish = new Stack();
				blueFishAll = new ArrayList();
			}
		break;
		
		case "greenFish" :
			greenFishPrefab = obj;
			if(initialCapacity > 0) {
				availableGreenFish = new Stack(initialCapacity);
				greenFishAll = new ArrayList(initialCapacity);
			}
			else {
				availableGreenFish = new Stack();
				greenFishAll = new ArrayList();
			}
		break;
		
		case "goldFish" :
			goldFishPrefab = obj;
			if(initialCapacity > 0) {
				availableGoldFish = new Stack(initialCapacity);
				goldFishAll = new ArrayList(initialCapacity);
			}
			else {
				availableGoldFish = new Stack();
				goldFishAll = new ArrayList();
			}
		break;
		
		case "pufferFish" :
			pufferFishPrefab = obj;
			if(initialCapacity > 0) {
				availablePufferFish = new Stack(initialCapacity);
				pufferFishAll = new ArrayList(initialCapacity);
			}
			else {
				availablePufferFish = new Stack();
				pufferFishAll = new ArrayList();
			}
		break;
		}
	}
	
	/// <summary>
	/// Spawns all count objects first and only then unspawns them. While the stack is empty, each
	/// spawn has to instantiate, so count 2 builds two distinct objects. Alternating spawn and
	/// unspawn would reuse a single one.
	/// </summary>
	public void PrePopulate(int count, string fishKinds) {
		switch(fishKinds) {
		case "blueFish" :
			GameObject[] tempInitialBlueFishObjectList = new GameObject[count];
			for(int i=0; i<count; i++)
			{
				int val = Random.Range(0, 2);
				tempInitialBlueFishObjectList[i] = SpawnBlueFish(Vector3.zero, val);
			}
			for(int i=0; i<count; i++)
			{
				UnspawnBlueFish(tempInitialBlueFishObjectList[i]);
			}
		break;
		
		case "greenFish" :
			GameObject[] tempInitialGreenFishObjectList = new GameObject[count];
			for(int i=0; i<count; i++) {
				int val = Random.Range(0, 2);
				tempInitialGreenFishObjectList[i] = SpawnGreenFish(val);
			}
			for(int i=0; i<count; i++) {
				UnspawnGreenFish(tempInitialGreenFishObjectList[i]);
			}
		break;
		
		case "goldFish" :
			GameObject[] tempInitialGoldFishObjectList = new GameObject[count];
			
			for(int i=0; i<count; i++) {
				int val = Random.Range(0, 2);
				tempInitialGoldFishObjectList[i] = SpawnGoldFish(Vector3.zero, val);
			}
			for(int i=0; i<count; i++) {
				UnspawnGoldFish(tempInitialGoldFishObjectList[i]);
			}
		break;
		
		case "pufferFish" :
			GameObject[] tempInitialPufferFishObjectList = new GameObject[count];
			
			for(int i=0; i<count; i++) {
				int val = Random.Range(0, 2);
				tempInitialPufferFishObjectList[i] = SpawnPufferFish(Vector3.zero, val);
			}
			for(int i=0; i<count; i++) {
				UnspawnPufferFish(tempInitialPufferFishObjectList[i]);
			}
		break;
		}
	}
	
	/// <summary>
	/// Side 0 places the fish at x 3.25 facing yaw 180 and kicks it left and up by (-0.8, 3.6,
	/// 0.2). Side 1 mirrors this at x -3.25. VelocityChange adds straight to velocity and ignores
	/// mass. Any other side value still counts the fish but skips the placement.
	/// </summary>
	public GameObject SpawnBlueFish(Vector3 position, int gubun) {
		GameObject blueFishInstantiate = null;
		
		// Only newly built fish are added to blueFishAll; a reused fish is already there.
		if(availableBuleFish.Count == 0) {
			blueFishInstantiate = Instantiate(blueFishPrefab) as GameObject;
			if(gubun == 0) {
				blueFishInstantiate.transform.localEulerAngles = new Vector3(0, 180, 0);
				blueFishInstantiate.transform.position = new Vector3(3.25f, 3.5f, -0.5f);
				blueFishInstantiate.rigidbody.AddForce(-0.8f, 3.6f, 0.2f, ForceMode.VelocityChange);
			}
			else if(gubun == 1) {
				blueFishInstantiate.transform.localEulerAngles = new Vector3(0, 0, 0);
				blueFishInstantiate.transform.position = new Vector3(-3.25f, 3.5f, -0.5f);
				blueFishInstantiate.rigidbody.AddForce(0.8f, 3.6f, 0.2f, ForceMode.VelocityChange);
			}
			// 전체 만들어진 보관장소에 추가
			blueFishAll.Add(blueFishInstantiate);
		}
		else {
			blueFishInstantiate = availableBuleFish.Pop() as GameObject;
			// Reactivation runs the fish's OnEnable, which zeroes its rotation, before the pose
			// below is applied, so the pose set here is the one that stays.
			blueFishInstantiate.SetActiveRecursively(true);
			if(gubun == 0) {
				blueFishInstantiate.transform.localEulerAngles = new Vector3(0, 180, 0);
				blueFishInstantiate.transform.position = new Vector3(3.25f, 3.5f, -0.5f);
				blueFishInstantiate.rigidbody.AddForce(-0.8f, 3.6f, 0.2f, ForceMode.VelocityChange);
			}
			else if(gubun == 1) {
				blueFishInstantiate.transform.localEulerAngles = new Vector3(0, 0, 0);
				blueFishInstantiate.transform.position = new Vector3(-3.25f, 3.5f, -0.5f);
				blueFishInstantiate.rigidbody.AddForce(0.8f, 3.6f, 0.2f, ForceMode.VelocityChange);
			}
		}
		fishCount++;
		return blueFishInstantiate;
	}
	
	/// <summary>
	/// Returns false and changes nothing if the fish is already pooled, so a repeat return cannot
	/// push it twice or lower fishCount twice. Velocity is zeroed so the next spawn's kick starts
	/// from rest.
	/// </summary>
	public bool UnspawnBlueFish(GameObject obj) {
		if(!availableBuleFish.Contains(obj)) {
			availableBuleFish.Push(obj);
			obj.SetActiveRecursively(false);
			obj.rigidbody.velocity = Vector3.zero;
			fishCount--;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Same flow as SpawnBlueFish, without a position argument. Green fish launch from x ±3.55 with
	/// a kick of (∓0.9, 3.7, 0.1).
	/// </summary>
	public GameObject SpawnGreenFish(int gubun) {
		GameObject greenFishInstantiate = null;
		
		if(availableGreenFish.Count == 0) {
			greenFishInstantiate = Instantiate(greenFishPrefab) as GameObject;
			if(gubun == 0) {
				greenFishInstantiate.transform.localEulerAngles = new Vector3(0, 180, 0);
				greenFishInstantiate.transform.position = new Vector3(3.55f, 3.5f, -0.5f);
				greenFishInstantiate.rigidbody.AddForce(-0.9f, 3.7f, 0.1f, ForceMode.VelocityChange);
			}
			else if(gubun == 1) {
				greenFishInstantiate.transform.localEulerAngles = new Vector3(0, 0, 0);
				greenFishInstantiate.transform.position = new Vector3(-3.55f, 3.5f, -0.5f);
				greenFishInstantiate.rigidbody.AddForce(0.9f, 3.7f, 0.1f, ForceMode.VelocityChange);
			}
			// 전체 만들어진 보관장소에 추가
			greenFishAll.Add(greenFishInstantiate);
		}
		else {
			greenFishInstantiate = availableGreenFish.Pop() as GameObject;
			greenFishInstantiate.SetActiveRecursively(true);
			if(gubun == 0) {
				greenFishInstantiate.transform.localEulerAngles = new Vector3(0, 180, 0);
				greenFishInstantiate.transform.position = new Vector3(3.55f, 3.5f, -0.5f);
				greenFishInstantiate.rigidbody.AddForce(-0.9f, 3.7f, 0.1f, ForceMode.VelocityChange);
			}
			else if(gubun == 1) {
				greenFishInstantiate.transform.localEulerAngles = new Vector3(0, 0, 0);
				greenFishInstantiate.transform.position = new Vector3(-3.55f, 3.5f, -0.5f);
				greenFishInstantiate.rigidbody.AddForce(0.9f, 3.7f, 0.1f, ForceMode.VelocityChange);
			}
		}
		fishCount++;
		return greenFishInstantiate;
	}
	
	/// <summary>
	/// Same duplicate guard as UnspawnBlueFish. It returns true only when the fish is actually put
	/// back.
	/// </summary>
	public bool UnspawnGreenFish(GameObject obj) {
		if(!availableGreenFish.Contains(obj)) {
			availableGreenFish.Push(obj);
			// 이곳에 물고기가 현재 몇개 만우너져서 허용 물고의 개수를 넘기는지 설정 
			fishCount--;
			obj.SetActiveRecursively(false);
			obj.rigidbody.velocity = Vector3.zero;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gold fish use side 1 for the right, at x 3 with yaw 180 and a roll of 70, and side 2 for the
	/// left, at x -3. The kick is (∓0.7, 3.8, 1.2).
	/// </summary>
	public GameObject SpawnGoldFish(Vector3 position, int gubun) {
		GameObject goldFishInstantiate = null;
		
		if(availableGoldFish.Count == 0) {
			goldFishInstantiate = Instantiate(goldFishPrefab) as GameObject;
			if(gubun == 1) {
				goldFishInstantiate.transform.localEulerAngles = new Vector3(0, 180, 70);
				goldFishInstantiate.transform.position = new Vector3(3f, 4f, -2f);
				goldFishInstantiate.rigidbody.AddForce(-0.7f, 3.8f, 1.2f, ForceMode.VelocityChange);
			}
			else if(gubun == 2) {
				goldFishInstantiate.transform.localEulerAngles = new Vector3(0, 0, 70);
				goldFishInstantiate.transform.position = new Vector3(-3f, 4f, -2f);
				goldFishInstantiate.rigidbody.AddForce(0.7f, 3.8f, 1.2f, ForceMode.VelocityChange);
			}
			// 전체 만들어진 보관장소에 추가
			goldFishAll.Add(goldFishInstantiate);
		}
		else {
			goldFishInstantiate = availableGoldFish.Pop() as GameObject;
			goldFishInstantiate.SetActiveRecursively(true);
			if(gubun == 1) {
				goldFishInstantiate.transform.localEulerAngles = new Vector3(0, 180, 70);
				goldFishInstantiate.transform.position = new Vector3(3f, 3.5f, -2f);
				goldFishInstantiate.rigidbody.AddForce(-0.7f, 3.8f, 1.2f, ForceMode.VelocityChange);
			}
			else if(gubun == 2) {
				goldFishInstantiate.transform.localEulerAngles = new Vector3(0, 0, 70);
				goldFishInstantiate.transform.position = new Vector3(-3f, 3.5f, -2f);
				goldFishInstantiate.rigidbody.AddForce(0.7f, 3.8f, 1.2f, ForceMode.VelocityChange);
			}
		}
		fishCount++;
		return goldFishInstantiate;
	}
	
	/// <summary>
	/// Same duplicate guard as UnspawnBlueFish.
	/// </summary>
	public bool UnspawnGoldFish(GameObject obj) {
		if(!availableGoldFish.Contains(obj)) {
			availableGoldFish.Push(obj);
			obj.SetActiveRecursively(false);
			fishCount--;
			obj.rigidbody.velocity = Vector3.zero;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Puffer fish use sides 1 and 2 like gold fish. They are pitched 32 and turned to yaw 340 on
	/// the right or 20 on the left, with a kick of (∓0.5, 3.9, 1.0).
	/// </summary>
	public GameObject SpawnPufferFish(Vector3 position, int gubun) {
		GameObject pufferFishInstantiate = null;
		
		if(availablePufferFish.Count == 0) {
			pufferFishInstantiate = Instantiate(pufferFishPrefab) as GameObject;
			if(gubun == 1) {
				pufferFishInstantiate.transform.localEulerAngles = new Vector3(32, 340, 0);
				pufferFishInstantiate.transform.position = new Vector3(3f, 3.5f, -2f);
				pufferFishInstantiate.rigidbody.AddForce(-0.5f, 3.9f, 1.0f, ForceMode.VelocityChange);
			}
			else if(gubun == 2) {
				pufferFishInstantiate.transform.localEulerAngles = new Vector3(32, 20, 0);
				pufferFishInstantiate.transform.position = new Vector3(-3f, 3.5f, -2f);
				pufferFishInstantiate.rigidbody.AddForce(0.5f, 3.9f, 1.0f, ForceMode.VelocityChange);
			}
			// 전체 만들어진 보관장소에 추가
			pufferFishAll.Add(pufferFishInstantiate);
		}
		else {
			pufferFishInstantiate = availablePufferFish.Pop() as GameObject;
			pufferFishInstantiate.SetActiveRecursively(true);
			if(gubun == 1) {
				pufferFishInstantiate.transform.localEulerAngles = new Vector3(32, 340, 0);
				pufferFishInstantiate.transform.position = new Vector3(3f, 3.5f, -2f);
				pufferFishInstantiate.rigidbody.AddForce(-0.5f, 3.9f, 1.0f, ForceMode.VelocityChange);
			}
			else if(gubun == 2) {
				pufferFishInstantiate.transform.localEulerAngles = new Vector3(32, 20, 0);
				pufferFishInstantiate.transform.position = new Vector3(-3f, 3.5f, -2f);
				pufferFishInstantiate.rigidbody.AddForce(0.5f, 3.9f, 1.0f, ForceMode.VelocityChange);
			}
		}
		fishCount++;
		return pufferFishInstantiate;
	}
	
	/// <summary>
	/// Same duplicate guard as UnspawnBlueFish.
	/// </summary>
	public bool UnspawnPufferFish(GameObject obj) {
		if(!availablePufferFish.Contains(obj)) {
			availablePufferFish.Push(obj);
			obj.SetActiveRecursively(false);
			fishCount--;
			obj.rigidbody.velocity = Vector3.zero;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Each call returns the next value of the repeating sequence 1, 2, -1, -2. From state 0 the
	/// call returns 1 and moves to state 1, and state 3 returns -2 and wraps back to 0.
	/// </summary>
	float GetFishPosition() {
		float val = 0;
		switch(bonusFishPosition) {
		case 0:
			val = 1;
			bonusFishPosition = 1;
		break;
		
		case 1:
			val = 2;
			bonusFishPosition = 2;
		break;
		
		case 2:
			val = -1;
			bonusFishPosition = 3;
		break;
		
		case 3:
			val = -2;
			bonusFishPosition = 0;
		break;
		}
		return val;
	}
	
	/// <summary>
	/// Sets fishCount to zero and marks every object in the four All lists active. The available
	/// stacks are not touched.
	/// </summary>
	public void ClearFishes() {
		fishCount = 0;
		foreach(GameObject blueFish in blueFishAll) {
			blueFish.active = true;
		}
		foreach(GameObject greenFish in greenFishAll) {
			greenFish.active = true;
		}
		foreach(GameObject goldFish in goldFishAll) {
			goldFish.active = true;
		}
		foreach(GameObject pufferFish in pufferFishAll) {
			pufferFish.active = true;
		}
	}
}
