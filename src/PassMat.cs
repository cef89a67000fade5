using UnityEngine;

/// <summary>
/// Has no behaviour; the component does nothing when attached.
/// </summary>
public class PassMat : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
