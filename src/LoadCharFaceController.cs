using UnityEngine;

/// <summary>
/// Spawns the face prefab picked by the saved character index and attaches it to this object.
/// </summary>
public class LoadCharFaceController : MonoBehaviour
{
    public GameObject[] charFaces;      //массив игровых персонажей, выбрав которые можно получить лицо

    private int selectedChar;           //номер выбранного персонажа

    // Use this for initialization
    void Start ()
    {
        // GetInt returns 0 when the key is missing, so the first face is the default; the index
        // must be inside charFaces.
        selectedChar = PlayerPrefs.GetInt("SelectedChar");

        //создаем выбранного персонажа
        GameObject createdFace = Instantiate(charFaces[selectedChar], transform.position, Quaternion.identity) as GameObject;

        // The face is parented first, so the scale and position below are local to this object.
        createdFace.transform.parent = transform;                           //указываем, что новый объект - дочерний для данного объекта
        createdFace.transform.localScale = new Vector3(0.72f, 0.72f, 0f);  //уменьшаем размер объекта, до привемлимого
        createdFace.transform.localPosition = new Vector3(-2.4f, 0f, 8f);
    }
}
