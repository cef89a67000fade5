/*
 * Moves this object to the mouse's world position each frame and turns whatever it bumps into a
 * counted pickup, chosen by the first letter of the other object's name, then updates the matching
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseTouch : MonoBehaviour
{
    public GameObject stoneText;
    public GameObject gusText;
    public GameObject iceText;
    public GameObject totalWeight;
    public GameObject averageTemp;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position = Pointer.mouseWorldPosition;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Instantiated prefabs are named like "stone(Clone)", so the first letter still picks the
        // kind; any other object touched is destroyed without being counted.
        if (collision.gameObject.name[0] == 's')    //stone
        {
            Simulation.mouseHavesStone++;
            stoneText.GetComponent<Text>().text = string.Format("[a] stone : {0}", Simulation.mouseHavesStone);
        }
        else if (collision.gameObject.name[0] == 'g')//gus
        {
            Simulation.mouseHavesGus++;
            gusText.GetComponent<Text>().text = string.Format("[s] gus : {0}", Simulation.mouseHavesGus);
        }
        else if (collision.gameObject.name[0] == 'i')  //ice
        {
            Simulation.mouseHavesIce++;
            iceText.GetComponent<Text>().text = string.Format("[d] ice : {0}", Simulation.mouseHavesIce);
        }
        Destroy(collision.gameObject);
    }
}
