using UnityEngine;

public class BackgroundScroller : MonoBehaviour
{
    public float scrollSpeed;

    private Vector2 savedOffset;        //промежуточное значение смещения для текстуры фона

    // Use this for initialization
    void Start ()
    {
        //сохраняем определённое значение смещения материала фона
        savedOffset = renderer.sharedMaterial.GetTextureOffset ("_MainTex");
    }

    void Update ()
    {
        // Repeat keeps the offset within 0..1, so it stays small over long play: time 12.5 with
        // speed 0.1 gives 1.25, then 0.25.
        float x = Mathf.Repeat(Time.time * scrollSpeed, 1f);
        Vector2 offset = new Vector2(x, savedOffset.y);
        //обновляем параметры смещения фона для анимации текстуры
        renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
    }

    /// <summary>
    /// sharedMaterial changes stick to the material asset, so the saved offset is put back on
    /// disable.
    /// </summary>
    void OnDisable()
    {
        //сброс на начальные параметры смещения
        renderer.sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }
}
