/*
 * Animates a loading sprite. Every second frame it advances a five-frame animation, and every
 * frame it slides the sprite 10 units left, snapping back to its start position once x would reach
 * -260. count is only changed and returned here.
 */
using UnityEngine;

public class layerWebViewNowLoading : MonoBehaviour
{
	int count;
	UISprite	sprite;
	int			drawNumber;
	int			drawWaitCount;
	Vector3		basePos;
	
	GameObject	panelAnchorUp;
	
	void	Start()
	{
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		ResolutionSupport.entryAnchorUp(panelAnchorUp);
		
		sprite = GameObject.Find("HorseWebAnimartion").GetComponent<UISprite>();
		
		drawNumber = 0;
		
		drawWaitCount = 1;
		
		sprite.spriteName = "CommonWebNowloading0" + (drawNumber+1);

		Vector3	temp = sprite.transform.localPosition;
		basePos = new Vector3(temp.x, temp.y, temp.z);
	}
	
	void Update()
	{
	// drawWaitCount starts at 1, so the first Update sets it to 0 and advances the frame. Sprite
	// names cycle from 01 to 05.
	drawWaitCount = (drawWaitCount+1) % 2;
	if(drawWaitCount == 0){
			drawNumber = (drawNumber+1) % 5;
			sprite.spriteName = "CommonWebNowloading0" + (drawNumber+1);
		}
		
		float	UFOSpeed = 10f;
		Vector3	pos;		
		
		pos = sprite.transform.localPosition;
		sprite.transform.localPosition = new Vector3(pos.x - UFOSpeed, pos.y, pos.z);

		// The test uses the moved x, so the reset happens in the same frame the sprite reaches
		// -260.
		if(pos.x - UFOSpeed <= 0 - 260){
			sprite.transform.localPosition = new Vector3(basePos.x, basePos.y, basePos.z);
		}
	}
	
	void OnDestroy()
	{
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
	}
	
	public void	addCount()
	{
		count++;
	}

	public void	removeCount()
	{
		count--;
	}

	public int	getCount()
	{
		return(count);
	}
}
