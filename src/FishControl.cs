using UnityEngine;
using System.Collections;

/// <summary>
/// Schedules every fish launch and decoy on fixed timers and skips a launch whenever the live fish
/// count is above the limit.
/// </summary>
public class FishControl : MonoBehaviour {
	FishObjectPool fop;
	public GameObject fakeGold;
	GameObject instantiatedFakeGold;
	public GameObject fakePuffer;
	GameObject instantiatedFakePuffer;
	public int acceptFishCount = 10;
	/// <summary>
	/// Side codes: 1 is launched from the right at x 5, 2 from the left at x -5, and 0 means none
	/// yet; gold and puffer read each other's last side.
	/// </summary>
	public static int goldLocation = 0;
	public static int puffLocation = 0;
	
	// 복어 생성 함수
	void PufferFishCreate(){
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			// The limit uses <=, so one more fish may spawn when exactly acceptFishCount are live.
			if(FishObjectPool.fishCount <= acceptFishCount) {
				// 일단 무작위로 왼쪽 오른쪽 정함
				int randomPosition = Random.Range(1, 3);
				// 만약 진짜 황금 물고기가 오른쪽에서 나온다면 이번에는 왼쪽에서 복어가 나오도록
				// 오른쪽에서 나왔다면 반대로
				if(goldLocation == 1) {
					randomPosition = 2;
				}
				else if(goldLocation == 2) {
					randomPosition = 1;
				}

				if(randomPosition == 2) {
					fop.SpawnPufferFish(new Vector3(-5.0f, 3.5f, -2f), randomPosition);
					puffLocation = 2;
				}
				else {
					fop.SpawnPufferFish(new Vector3(5.0f, 3.5f, -2f), randomPosition);
					puffLocation = 1;
				}
			}
		}
	}
	
	// 황금 물고기 생성 함수
	void GoldFishCreate(){
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			if(FishObjectPool.fishCount <= acceptFishCount) {
				// 일단 무작위로 왼쪽 오른쪽 정함 
				int randomPosition = Random.Range(1, 3);
				// 만약 가짜 복어가 오른쪽에서 나온다면 이번에는 왼쪽에서 황금 물고기가 나오도록
				// 오른쪽에서 나왔다면 반대로
				if(puffLocation == 1) {
					randomPosition = 2;
				}
				else if(puffLocation == 2) {
					randomPosition = 1;
				}
				if(randomPosition == 2) {
					fop.SpawnGoldFish(new Vector3(-5.0f, 3.5f, -2f), randomPosition);
					goldLocation = 2;
				}
				else {
					fop.SpawnGoldFish(new Vector3(5.0f, 3.5f, -2f), randomPosition);
					goldLocation = 1;
				}
			}
		}
	}
	
	// 파란 물고기 생성 함수
	void BlueFishCreate() {
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			if(FishObjectPool.fishCount <= acceptFishCount) {
				// The random value doubles as the pool's side code: 0 launches from the right, 1
				// from the left.
				int gubun = Random.Range(0, 2);
				if(gubun == 0)
					fop.SpawnBlueFish(new Vector3(3.0f, 4.2f, -1f), gubun);
				else
					fop.SpawnBlueFish(new Vector3(-3.0f, 4.2f, -1f), gubun);
			}
		}
	}
	
	// 혹등고래 생성 함수
	void GreenFishCreate() {
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			if(FishObjectPool.fishCount <= acceptFishCount) { 
				int rVal = Random.Range(0,  2);
				if(rVal == 0)
					fop.SpawnGreenFish(rVal);
				else
					fop.SpawnGreenFish(rVal);
			}
		}
	}
	
	public void FakeGoldCreate() {
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			instantiatedFakeGold = Instantiate(fakeGold) as GameObject;
			StartCoroutine(DestroyFake(0));
		}
	}
	
	public void FakePufferCreate() {
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			instantiatedFakePuffer = Instantiate(fakePuffer) as GameObject;
			StartCoroutine(DestroyFake(1));
		}
	}
	
	/// <summary>
	/// Only the most recent decoy of each kind is held, so a decoy made before the 2 second wait
	/// ends loses its reference.
	/// </summary>
	IEnumerator DestroyFake (int gubun) {
        yield return new WaitForSeconds(2.0f);
		if(gubun == 0)
			Destroy(instantiatedFakeGold);
		else
			Destroy(instantiatedFakePuffer);
	}
	
	// 활성화 시 바로 호출되는 함수 
	void OnEnable() {
		// fop 스크립트를 미리 가지고 오는 명령
		fop = GetComponent(typeof(FishObjectPool)) as FishObjectPool;
		// 초당 몇초마다 실행 (처음 시간, 반복 시간)
		InvokeRepeating("GreenFishCreate", 2.22f, 2.22f);
		InvokeRepeating("BlueFishCreate", 4.35f, 4.35f);
		// Decoys start 3 seconds before the real gold and puffer fish they hint at: gold at 5
		// against 8, puffer at 14 against 17.
		InvokeRepeating("FakeGoldCreate", 5f, 8f);
		InvokeRepeating("GoldFishCreate", 8f, 8f);
		InvokeRepeating("FakePufferCreate", 14f, 17f);
		InvokeRepeating("PufferFishCreate", 17f, 17f);
		// 기본 허용 물고기 개수는 10개 
		acceptFishCount = 10;
	}
}
