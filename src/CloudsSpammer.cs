using UnityEngine;

public class CloudsSpammer : MonoBehaviour
{
    private int cloudType = 1;      //номер облака в массиве, по умолчанию - 1
    private Time nextSpamTime;      //таймер для создания облаков

    public GameObject[] listOfClouds;       //массив создаваемых облаков

    /* Логика:
     *  В массиве увеличиваем счётчик для создания различных облаков
     *  Устанавливаем случайное время до создания следующего облака
     *  Воспроизводим облако под случайным номером в случайном месте на определённой высоте
     *  Воспроизведение облаков под случайным номером в цикле, по счётчику времени
     */
	// Use this for initialization
	void Start ()
    {
        //каждые 2 - 6 сек. облаки
        Invoke("SpammCloud", Random.Range(2, 7));
	}

    /// <summary>
    /// Re-invokes itself every time, even when nothing spawns, so the spawn loop never stops.
    /// </summary>
    void SpammCloud()
    {
        // At least two entries are needed: index 0 is never picked, because the int Range max is
        // exclusive.
        if (listOfClouds.Length > 1)
        {
            //создаём случайный тип облака
            cloudType = Random.Range(1, listOfClouds.Length);

            //определяем определённое облако из массива
            GameObject cloud = listOfClouds[cloudType];

            //случайный размер объектов, чтобы облака не имели одинаковый размер
            float size = Random.Range(0.5f, 1.5f);
            // Scale is set on the array entry before Instantiate, so the spawned copy inherits it.
            cloud.transform.localScale = new Vector3(size, size, 1f);

            //создаём облако в игровой сцене
            Instantiate(cloud, new Vector3(transform.position.x, Random.Range(0f, 9f), -10f), Quaternion.identity);
        }

        //вызываем метод создания облака заново, с новым интервалом времени
        Invoke("SpammCloud", Random.Range(2, 4));
    }
}
