/*
 * Keeps the player bouncing on a bed that follows the finger horizontally. OnColliderBed on the
 * player reports each collision. Hitting the object named Bed pushes the player up by vJumpPower
 * and sideways toward x = 0 by hJumpPower, and triggers the bed animation. Any other contact loses
 * the game.
 */
using UnityEngine;

public class TrampolineGame : AbsDieGame
{
	[SerializeField] private GameObject player;

    
    
    [Header("床")]
	[SerializeField]
	private GameObject bed;

	private float p;


	[Header("垂直方向的力")] [SerializeField]
	private float vJumpPower = 1000F;

	[Header("水平方向的随机力")] [SerializeField]
	private float hJumpPower =10F;

	protected override void InitOnce()
	{
		TimeOverGameResult = true;

        player.GetComponent<OnColliderBed>().overFun += OnColliderThing;
		GesturesManager.Instance.OnHandleFingerMove += PressNumber;
	}

	protected override void ResetGame()
	{
	}
	
	protected override void UpdateGame()
	{

		if (status!= GameStatus.Runing)
		{
			return;
		}
	}

	private void BedMove()
	{

		p = 0;
		var screenPoint = Input.mousePosition;
		// The pointer's screen x maps to bed x across ±4.8 world units: the left edge gives -4.8,
		// and the centre gives 0.
		p = screenPoint.x / Screen.width;
		p = p - 0.5f;

		var v = bed.transform.position;
		bed.transform.position = new Vector3(p * 9.6f, v.y, v.z);
		
	}

	private void OnColliderThing(Collision2D target)
	{
		if (target.gameObject.name.Equals("Bed"))
		{
			var hPower = player.transform.position.x > 0 ? -hJumpPower : hJumpPower;
			player.GetComponent<Rigidbody2D>().AddForce(new Vector2(hPower, vJumpPower));
			GetComponent<Animator>().SetTrigger("TriggerBed");
		}
		else
		{
			GameOver(false);
		}
	}

	private void OnColliderGround()
	{
		GameOver(false);
	}
	void PressNumber(FingerEvent e)
	{
		if (status!= GameStatus.Runing)
		{
			return;
		}
		
		BedMove();
	}
}
