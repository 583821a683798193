/*
 * Animates a 4×4 sprite sheet by shifting the texture offset. The frame is derived from Time.time
 * at 16 frames per second and is refreshed every 0.1 seconds.
 */
using UnityEngine;

public class DizzyStarControl : MonoBehaviour
{
	private Vector2 offset;
	
	void Start()
	{
		PlayTexAni(4, 4, 0, 0, 16, 16);
		InvokeRepeating("PlayAni", 0.01f, 0.1f);
	}
	
	private void PlayAni()
	{
		PlayTexAni(4, 4, 0, 0, 16, 16);
	}
	
	public void PlayTexAni(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // Example: at Time.time 2.3, index = 36.8 % 16 = 4.8. That gives u = 0 and v = 1, so the
        // offset is (0, 0.5) with a cell size of 0.25.
        float index = Time.time * fps;
        index = index % totalCells;
        Vector2 size = new Vector2 (1.0f / colCount,1.0f / rowCount);
        int uIndex = (int)(index % colCount);
        int vIndex = (int)(index / colCount);
        // V is flipped, so row 0 is the top of the sheet.
        offset = new Vector2((uIndex+colNumber)*size.x,1.0f-size.y-(vIndex+rowNumber)*size.y);
        renderer.material.SetTextureOffset("_MainTex",offset);
        renderer.material.SetTextureScale("_MainTex",size);
    }
}
