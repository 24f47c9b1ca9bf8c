/*
 * Lays out obstacles of three pooled types in slots along a parent that scrolls left with rising
 * speed, and each touch gives the player body an upward impulse. The timer is set out of reach, so
 * it does not end the round.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using zenveLix.Unity;

public class SpecialFlyBird : AbsDieGame
{
	public float Speed = 1;
	public float MaxSpeed = 5;
	public float Force = 3;
	public bool debug = false;

	public Rigidbody2D player;
	public GameObject[] obstacles;
	public Transform obstacleParent;
	Dictionary<int, List<GameObject>> pool;
	public int poolCount = 20;
	public float gap = 2.2f;

	int count;
	float startSpeed;
	Vector3 startPosition;

	private void Start()
	{
		if (debug)
		{
			InitOnce();
			ResetGame();
			status = GameStatus.Runing;
		}
	}

	protected override void InitOnce()
	{
		// Type 0 gets twice poolCount clones because each type-0 pick fills two consecutive slots.
		// The source objects are destroyed after cloning.
		pool = new Dictionary<int, List<GameObject>>();
		for (int j = 0; j < 3; j++)
		{
			List<GameObject> l = new List<GameObject>();
			for (int i = 0; i < (j == 0 ? 2 : 1) * poolCount; i++)
			{
				var go = Instantiate(obstacles[j]);
				go.SetActive(false);
				l.Add(go);
			}
			pool.Add(j, l);
		}

		foreach (var item in obstacles)
		{
			Destroy(item);
		}
		GesturesManager.Instance.OnHandleFingerDown += Tap;
		startSpeed = Speed;
		startPosition = obstacleParent.localPosition;
	}

	protected override void ResetGame()
	{
		for (int j = 0; j < 3; j++)
		{
			List<GameObject> l = pool[j];
			foreach (var item in l)
			{
				item.SetActive(false);
			}
		}

		count = 0;
		Speed = startSpeed;
		obstacleParent.localPosition = startPosition;
		// Effectively disables the timer.
		gameTime = int.MaxValue;
		for (int i = 0; i < poolCount; i++)
		{
			var type = Random.Range(0, 3);
			// As long as poolCount is unchanged since InitOnce, poolCount picks fit in every pool,
			// so the break only acts if a pool runs short.
			var spawned = SpawnObstacle(count++, type);
			if (type == 0)
			{
				spawned = SpawnObstacle(count++, type);
			}
			if (!spawned)
			{
				break;
			}
		}
	}

	bool SpawnObstacle(int index, int type)
	{
		// Takes the first inactive clone, and returns false once that type's pool is used up.
		var go = pool[type].Where(e => !e.activeSelf).FirstOrDefault();
		if (go == null)
		{
			return false;
		}
		go.transform.parent = obstacleParent;
		// The slot index times gap gives the x spacing; for example, slot 3 with a gap of 2.2 sits
		// 6.6 units to the right.
		go.transform.localPosition = Vector3.right * index * gap;
		go.SetActive(true);
		return true;
	}

	protected override void UpdateGame()
	{
		base.UpdateGame();

		if (status != GameStatus.Runing) return;
		obstacleParent.Translate(Vector3.left * Speed * Time.deltaTime);
		// Speed rises by 1 per second up to MaxSpeed.
		Speed += Time.deltaTime;
		if (Speed > MaxSpeed) Speed = MaxSpeed;
	}

    void Tap(FingerEvent fe)
    {
        if (status != GameStatus.Runing)
        {
			return;
        }
        player.AddForce(Vector3.up * Force, ForceMode2D.Impulse);
    }


}
