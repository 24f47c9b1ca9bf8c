using UnityEngine;

public class MovingFish : MonoBehaviour {
    AnimationCurve curve;
    Vector2 speed;
    float timer;
    bool shangtian;
    float delay;
    SpriteRenderer render;

    public void Init(Vector2 speed, float delay, AnimationCurve curve = null)
    {
        this.curve = curve;
        this.speed = speed;
        this.delay = delay;
        render = GetComponent<SpriteRenderer>();
        render.enabled = false;

    }

    private void Update()
    {
        delay -= Time.deltaTime;
        if (delay < 0)
        {
            if (!render.enabled)
            {
                render.enabled = true;
            }
            timer += Time.deltaTime;
            if (shangtian)
            {
                if (timer > 2)
                {
                    gameObject.SetActive(false);
                }
                transform.Translate(Vector3.up * Time.deltaTime * FinshingGame.Diaoqilaidesudu);
            }
            else
            {
                if (timer > 2)
                {
                    timer -= 2;
                }
                float k = curve != null ? curve.Evaluate(timer / 2) : 1;
                transform.Translate(k * speed * Time.deltaTime);
            }
        }

    }

    internal void GoToHeaven()
    {
        shangtian = true;
        if (!name.Contains("zhangyu"))
        {
            if (speed.x < 0)
            {
                transform.localEulerAngles = new Vector3(0, 0, -90);
            }
            else
            {
                transform.localEulerAngles = new Vector3(0, 0, 90);
            }
        }
        timer = 0;
    }
}
