using UnityEngine;

public class CloudsMoveScript : MonoBehaviour
{
    private float cloudSpeed;       //скорость движения облака

    //перемещение облаков
	// Use this for initialization
	void Start ()
    {
        // Negative speed moves clouds left, and each cloud rolls its own speed, so clouds spread
        // apart.
        cloudSpeed = Random.Range(-0.8f, -1.7f);        //в коде устанавливаем случайную скорость
    }

    void Update ()
    {
        //перемещение облаков за каждый кадр
        transform.Translate(new Vector2(cloudSpeed, 0f) * Time.deltaTime);
    }
}
