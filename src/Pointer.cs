/*
 * Publishes the mouse position in world space through a static field that other components read,
 * and scrolls the camera when the mouse nears a screen edge, keeping it within ±500 on x and y.
 */
using UnityEngine;

public class Pointer : MonoBehaviour
{
    private Camera _mainCamera;
    public static Vector3 mouseWorldPosition;
    // Start is called before the first frame update
    void Start()
    {
        _mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        var mousePosition = Input.mousePosition;
        // Using the camera's distance as depth puts the point at z = 0 when the camera looks
        // straight along z.
        mousePosition.z = Mathf.Abs(Camera.main.transform.position.z);
        mouseWorldPosition = Camera.main.ScreenToWorldPoint(mousePosition);
    }

    private void FixedUpdate()
    {
        var mousePosition = Input.mousePosition; //マウスの位置取得
        // Within 50 pixels of an edge the camera moves 0.1 units per physics step; near a corner
        // two checks fire and it moves diagonally.
        if (mousePosition.x < 50)
        {
            _mainCamera.transform.Translate(-0.1f, 0f, 0f);
        }
        if (mousePosition.y < 50)
        {
            _mainCamera.transform.Translate(0f, -0.1f, 0f);
        }
        if (mousePosition.x > Screen.width - 50)
        {
            _mainCamera.transform.Translate(0.1f, 0f, 0f);
        }
        if (mousePosition.y > Screen.height - 50)
        {
            _mainCamera.transform.Translate(0f, 0.1f, 0f);
        }

        _mainCamera.transform.position = new Vector3(Mathf.Clamp(_mainCamera.transform.position.x, -500, 500), Mathf.Clamp(_mainCamera.transform.position.y, -500, 500), _mainCamera.transform.position.z);
    }
}
