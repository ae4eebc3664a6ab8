using UnityEngine;

/// <summary>
/// Keeps a row of platforms ahead of the camera, adding one for each level boundary the camera
/// crosses.
/// </summary>
public class PlatformSpam : MonoBehaviour
{

    /// <summary>
    /// Must be nonzero, because it divides the camera position in FixedUpdate.
    /// </summary>
    public int levelLenthg = 10;                //длинна уровня
    public float minJumpLength = 3.5f;
    public float maxJumpLength = 7.5f;
    public GameObject[] platforms;              //массив платформ
    public Transform camera;                    //положение камеры

    private int currentLvl;                     //текущий уровень
    private int gameLvl;                        //номер игрового уровня
    private int platformType;                   //тип платформы из массива
    private int bonusPlat = 1;                  //переменная, хранящая значение для отключения шипов
    private float platformHalfLength;           //переменная для вычисления половины длинны новой платформы
    /// <summary>
    /// Holds the right edge of the previous platform, which is where the next gap starts.
    /// </summary>
    private float lastplatforPosition = -3.5f;  //переменная для вычисления длинны последней платформы
    private float newPlatformPosition;          //переменная для вычисления положения новой платформы
    private float jumpDistance;                 //переменная для вычисления дистанции между платформами

    void Start()
    {
        //создадим заранее 7 платформ
        for (int i = 0; i < 7; i++)
            InstantiatePlatform();
    }

    /// <summary>
    /// The cast applies before the division, so x 25.7 with length 10 gives level 2. Skipping
    /// several levels in one step still adds only one platform.
    /// </summary>
    void FixedUpdate()
    {
        //получаем значение текущего уровня
        currentLvl = (int)camera.position.x / levelLenthg;

        //если текущий уровень по длинне, больше чем начальный
        if (currentLvl > gameLvl)
            //создаём новую платформу
            InstantiatePlatform();
    }

    //метод создания платформ
    void InstantiatePlatform()
    {
        // After level 175, bonusPlat becomes 0 and the last array entry becomes eligible.
        if (gameLvl > 175)
        {
            bonusPlat = 0;
        }
        //получаем данные о типе платформ для игр с 0 по platforms.Length - 1
        platformType = Random.Range(0, platforms.Length - bonusPlat);

        //случайная дистанция между платформами
        jumpDistance = Random.Range(minJumpLength, maxJumpLength);

        //определяем половину длинны новой платформы
        BoxCollider2D platformCollider = platforms[platformType].GetComponent(typeof(BoxCollider2D)) as BoxCollider2D;
        // Position is treated as the platform centre: last edge -3.5, gap 4 and half-width 2 give
        // centre 2.5 and a new edge at 4.5.
        platformHalfLength = platformCollider.size.x / 2;

        //вычисляем положение новой платформы
        newPlatformPosition = lastplatforPosition + platformHalfLength + jumpDistance;

        //создаём новую платформу
        Instantiate(platforms[platformType], new Vector3(newPlatformPosition, -7.1f, 9f), Quaternion.identity);

        //вычисляем положение последней платформы
        lastplatforPosition = newPlatformPosition + platformHalfLength;

        //сохраняем значение игрового уровня, для следующей проверки
        gameLvl = currentLvl;
    }
}
