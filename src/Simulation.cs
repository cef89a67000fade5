/*
 * Runs a 7 by 7 grid of planet cells that trade temperature and stone, gus and ice with their up,
 * down, left and right neighbors every fifth frame. After each exchange it recolors cells, shows
 * the total weight and average temperature, scales the planet by weight and sets the slider to
 * elapsed seconds. Cell data sits in planetDatas in row-major order, index line * 7 + column, so
 * gameObjects needs at least 49 entries in that order. Materials collected by the cursor are held
 * in static counters and dropped into random cells by key presses while the cursor overlaps the
 * planet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;


public class Simulation : MonoBehaviour
{
    public List<GameObject> gameObjects;
    private List<PlanetPieceData> planetDatas = new List<PlanetPieceData>();
    public Slider slider;
    int counter = 0;
    /// <summary>
    /// Shared with MouseTouch, which raises them on pickup; DropMaterial lowers them.
    /// </summary>
    public static int mouseHavesStone, mouseHavesGus, mouseHavesIce;
    /// <summary>
    /// Equals 49 cells times 300 starting units.
    /// </summary>
    int totalWeight = 14700;
    int AverageTemp;

    MouseTouch mouseTouch;
    bool cursorOver;

    DateTime startDateTime;
    TimeSpan totalTime;

    // Start is called before the first frame update
    void Start()
    {
        startDateTime = DateTime.Now;
      
        // Picks the shared base colors before any ToColor call.
        PlanetPieceData.ColorRandom();
        // Requires an object named "Cursor" with a MouseTouch component; its labels are also
        // written from here.
        mouseTouch = GameObject.Find("Cursor").GetComponent<MouseTouch>();

        foreach (GameObject o in gameObjects)
        {
            // Each cell starts at 100 of each material and 0 degrees.
            planetDatas.Add(new PlanetPieceData(o, 100, 100, 100, 0f));
        }

    }

    // Update is called once per frame
    void Update()
    {
        DropMaterial();
        totalTime = DateTime.Now - startDateTime;

        counter++;

        // The exchange runs once every 5 frames, so its pace depends on frame rate.
        if (counter == 5)
        {
            // totalWeight is reset here and rebuilt from every cell after the scan.
            counter = 0;
            totalWeight = 0;
            float temps = 0;
            for (int x = 0; x <= 6; x++)
            {

                for (int y = 0; y <= 6; y++)
                {


                    // Cells update in place in row-major order, so later cells see values already
                    // changed earlier in the same pass, and each adjacent pair is processed twice,
                    // once from each side.
                    foreach (PlanetPieceData neighborData in Surroundings(x, y))
                    {

                        PlanetPieceData centerData = planetDatas[LineColumnToSerialNumber(x, y)];  //中心の星の


                    //                  ▼ 隣の星  大きいと鈍化
                    if (centerData.temp > neighborData.temp)
                        {
                            // Worked example: center 100 and neighbor 200 give 100 + 50 = 150,
                            // then 138 after the common 0.92 decay; center 200 and neighbor 100
                            // give 170, then 156.4.
                            centerData.temp *= 0.85f;
                        }
                        //                              ▼ 中心の星
                        else if (centerData.temp < neighborData.temp)
                        {
                            centerData.temp += neighborData.temp / 4;
                        }
                        centerData.temp *= 0.92f;

                        if (centerData.stone > neighborData.stone)
                        {
                            // Material moves 1 + amount/100 units per pair per step, sized by the
                            // receiving side; e.g. 250 vs 100 moves 100/100 + 1 = 2 from the richer
                            // cell, and the same amount is added, so totals are kept.
                            centerData.stone -= neighborData.stone / 100 + 1;
                            neighborData.stone += neighborData.stone / 100 + 1;
                        }
                        else if (centerData.stone < neighborData.stone)
                        {
                            neighborData.stone -= centerData.stone / 100 + 1;
                            // Here the amount is sized by the center's value instead, and it is
                            // again subtracted and added equally.
                            centerData.stone += centerData.stone / 100 + 1;
                        }

                        if (centerData.gus > neighborData.gus)
                        {
                            centerData.gus -= neighborData.gus / 100 + 1;
                            // Integer division rounds down, so 199 gives 199 / 100 + 1 = 2 units.
                            neighborData.gus += neighborData.gus / 100 + 1;
                        }
                        else if (centerData.gus < neighborData.gus)
                        {
                            neighborData.gus -= centerData.gus / 100 + 1;
                            centerData.gus += centerData.gus / 100 + 1;
                        }

                        if (centerData.ice > neighborData.ice)
                        {
                            centerData.ice -= neighborData.ice / 100 + 1;
                            neighborData.ice += neighborData.ice / 100 + 1;
                        }
                        else if (centerData.ice < neighborData.ice)
                        {
                            neighborData.ice -= centerData.ice / 100 + 1;
                            centerData.ice += centerData.ice / 100 + 1;
                        }


                        //色変えるとこ
                        centerData.gameObject.GetComponent<SpriteRenderer>().material.color = centerData.ToColor();


                    }
                }
            }

            // Each cell is summed once, after the scan.
            foreach (PlanetPieceData data in planetDatas)
            {
                totalWeight += data.stone + data.gus + data.ice;
                temps += data.temp;
            }

            // Rounds up, e.g. a sum of 100 gives 100 / 49 ≈ 2.04 and shows 3.
            AverageTemp = Mathf.CeilToInt(temps / 49f);
            mouseTouch.averageTemp.GetComponent<Text>().text = string.Format("Average temperature : {0}", AverageTemp);
            mouseTouch.totalWeight.GetComponent<Text>().text = string.Format("Total weight of the current planet : {0}", totalWeight);

            // The scale follows the weight smoothly.
            transform.localScale = new Vector3(totalWeight / 50000f, totalWeight / 50000f, 1);
            // Whole seconds of wall-clock time since Start, not scaled game time.
            slider.value = Mathf.Floor((float)totalTime.TotalSeconds);
        }

    }

    //※わざとプライベートにしてある
    private int LineColumnToSerialNumber(int line, int column)    //行と列から、配列の通し番号に変換　例：(6, 4)->46
    {
        // Valid for 0..6 on both axes, giving indices 0..48.
        return line * 7 + column;
    }


    private int SerialNumberToLine(int serial)        //配列の通し番号を、行数に変換（小数点切り捨て）　例：46->6
    {
        return serial / 7;
    }

    private int SerialNumberToColumn(int serial)      //配列の通し番号を、列数に変換（余り算を使って求める）　例：46->4
    {
        return serial % 7;
    }

    /// <summary>
    /// Returns 2 cells for a corner, 3 for an edge and 4 inside; coordinates outside 0..6 throw
    /// before any lookup.
    /// </summary>
    private List<PlanetPieceData> Surroundings(int line, int column)　//lineとcolumn番目のマスの上下左右を取ってくる
    {
        var neighborSquare = new List<PlanetPieceData>();
        if (line > 6 || line < 0 || column > 6 || column < 0)
        {
            Debug.Log("自分で投げたくせに何言ってんだ");
            throw new ArgumentOutOfRangeException();
        }

        if (line != 0)
        {
            neighborSquare.Add(planetDatas[(line - 1) * 7 + column]);
        }
        if (line != 6)
        {
            neighborSquare.Add(planetDatas[(line + 1) * 7 + column]);
        }
        if (column != 0)
        {
            neighborSquare.Add(planetDatas[(line * 7) + (column - 1)]);
        }
        if (column != 6)
        {

            neighborSquare.Add(planetDatas[(line * 7) + (column + 1)]);
        }
        return neighborSquare;
    }

    // Called from Update, so each key press is read once whatever the number of physics steps.
    private void DropMaterial()
    {
        if (cursorOver)
        {
            if (Input.GetKeyDown("a") && mouseHavesStone > 0)
            {
                // Int Range excludes 49, so any of the 49 cells can be chosen.
                planetDatas[UnityEngine.Random.Range(0, 49)].stone += 127;
                mouseHavesStone--;
                mouseTouch.stoneText.GetComponent<Text>().text = string.Format("[a] stone : {0}", mouseHavesStone);
            }
            if (Input.GetKeyDown("s") && mouseHavesGus > 0)
            {
                planetDatas[UnityEngine.Random.Range(0, 49)].gus += 116;
                mouseHavesGus--;
                mouseTouch.gusText.GetComponent<Text>().text = string.Format("[s] gus : {0}", mouseHavesGus);
            }
            if (Input.GetKeyDown("d") && mouseHavesIce > 0)
            {
                planetDatas[UnityEngine.Random.Range(0, 49)].ice += 103;
                mouseHavesIce--;
                mouseTouch.iceText.GetComponent<Text>().text = string.Format("[d] ice : {0}", mouseHavesIce);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The planet's trigger only reacts to an object named exactly "Cursor".
        if (collision.gameObject.name == "Cursor")
        {
            // While the cursor is over the planet, the divisor drops to 45000 so it draws larger.
            cursorOver = true;
            // At the starting total of 14700 the scale is about 0.327 here and 0.294 otherwise.
            transform.localScale = new Vector3(totalWeight / 45000f, totalWeight / 45000f, 1);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Cursor")
        {
            cursorOver = false;
            transform.localScale = new Vector3(totalWeight / 50000f, totalWeight / 50000f, 1);
        }
    }

}
