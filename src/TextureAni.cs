/*
 * Shows the eight cells of a 4×2 sprite sheet once, one cell per frame, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class TextureAni : MonoBehaviour {
	private Vector2 offset;
	// Use this for initialization
	void Start () {
		PlayTexAni(4,2,0,0,1,1);
		StartCoroutine(TexTiming());
	}
	
	IEnumerator TexTiming () {
		for(int i=0;i<2;i++) {
			for(int j=0;j<4;j++) {
				PlayTexAni(4,2,i,j,1,1);
				yield return true;
			}
		}
		Destroy(gameObject);
	}
	
	public void PlayTexAni(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps) {
		// With totalCells 1, index stays below 1, so both index terms are 0 and the offset depends
		// only on the cell. Row 0, column 3 gives (0.75, 0.5), and row 1, column 0 gives (0, 0).
		float index = Time.time * fps;
		index = index % totalCells;
		Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
		int uIndex = (int)(index % colCount);
		int vIndex = (int)(index / colCount);
		offset = new Vector2((uIndex+colNumber) * size.x, (1.0f - size.y) - (vIndex + rowNumber) * size.y);
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}

}
