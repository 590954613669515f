/*
 * Flies a bonus object from where it stands on its first frame to a fixed screen point picked by
 * bonusType, then destroys it after a pause.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class m3_bonusFlow : MonoBehaviour
{
	public int bonusType;
	private int moveOnce;
	private Vector2 targetPos;
	private Vector2 curPos;
	private float moveTime;
	
	public m3_bonusFlow()
	{
		
	}
	
	public virtual void Update()
	{
		// moveOnce goes from 0 to 1 only once, so the start point and target are fixed on the
		// first frame; a bonusType outside 0 to 3 leaves the target at the origin.
		if (moveOnce == 0)
		{
			if (bonusType == 0)
			{
				targetPos.x = -404;
				targetPos.y = 8;
			}
			else if (bonusType == 1)
			{
				targetPos.x = -404;
				targetPos.y = 90;
			}
			else if (bonusType == 2)
			{
				targetPos.x = 445;
				targetPos.y = 0;
			}
			else if (bonusType == 3)
			{
				targetPos.x = 430;
				targetPos.y = 140;
			}
			curPos.x = transform.position.x;
			curPos.y = transform.position.y;
			moveOnce = 1;
		}
		if (moveOnce == 1)
		{
			moveTime += Time.deltaTime;
			if (!(moveTime > 1.25f))
			{
				// Lerp clamps moveTime / 1.2, so at 0.6 s the object is halfway and from 1.2 to
				// 1.25 s it holds at the target; z is always 200.
				transform.position = new Vector3(Mathf.Lerp(curPos.x, targetPos.x, moveTime / 1.2f), Mathf.Lerp(curPos.y, targetPos.y, moveTime / 1.2f), 200.0f);
			}
			else
			{
				if (!(moveTime <= 4))
				{
					Object.Destroy(gameObject);
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
