using UnityEngine;

/// <summary>
/// Keeps the drifting pickups around the camera: removes far ones, pulls near ones toward the
/// cursor and tops the population back up each frame.
/// </summary>
public class Interstellarmedium : MonoBehaviour
{
    private GameObject stone;
    private GameObject gus;
    private GameObject ice;

    // Start is called before the first frame update
    void Start()
    {
        stone = (GameObject)Resources.Load("stone");
        gus = (GameObject)Resources.Load("gus");
        ice = (GameObject)Resources.Load("ice");
    }

    // Update is called once per frame
    void Update()
    {
        // The tag lookup is repeated below, so pickups destroyed here are already gone from the
        // later counts.
        foreach (GameObject star in GameObject.FindGameObjectsWithTag("InterstellarMedium"))
        {
            // Pickups more than 60 world units from the camera are removed so the field follows
            // the camera as it scrolls.
            if (System.Math.Sqrt(System.Math.Pow(star.transform.position.x - Camera.main.transform.position.x, 2)
                + System.Math.Pow(star.transform.position.y - Camera.main.transform.position.y, 2)) > 60)
            {
                Destroy(star);
                continue;
            }
            // Within 8 units of the cursor a pickup is pulled toward it with a constant force of
            // 50, whatever the distance.
            if (System.Math.Sqrt(System.Math.Pow(Pointer.mouseWorldPosition.x - star.transform.position.x, 2)
                + System.Math.Pow(Pointer.mouseWorldPosition.y - star.transform.position.y, 2)) < 8)
            {
                star.GetComponent<Rigidbody2D>().AddForce((Pointer.mouseWorldPosition - star.transform.position).normalized * 50);
            }
        }

        // Up to three pickups, one per kind, spawn per frame until 160 exist. Random.Range with
        // ints excludes the max, so x spans -60..59 and y spans -40..39 around the camera.
        Vector3 cameraPosition = Camera.main.transform.position;
        if (GameObject.FindGameObjectsWithTag("InterstellarMedium").Length < 160)
        {
            Instantiate(stone, new Vector3(cameraPosition.x + Random.Range(-60, 60), cameraPosition.y + Random.Range(-40, 40), 0), Quaternion.identity);
        }
        if (GameObject.FindGameObjectsWithTag("InterstellarMedium").Length < 160)
        {
            Instantiate(gus, new Vector3(cameraPosition.x + Random.Range(-60, 60), cameraPosition.y + Random.Range(-40, 40), 0), Quaternion.identity);
        }
        if (GameObject.FindGameObjectsWithTag("InterstellarMedium").Length < 160)
        {
            Instantiate(ice, new Vector3(cameraPosition.x + Random.Range(-60, 60), cameraPosition.y + Random.Range(-40, 40), 0), Quaternion.identity);
        }
    }
}
