/*
 * Holds one grid cell's stone, gus and ice amounts and its temperature, and turns them into a
 * display color. ColorRandom must run before ToColor, because the three base colors are static and
 * stay the default (0, 0, 0, 0) until it does. Since the choice is shared, every cell blends the
 * same three base colors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlanetPieceData    //固体成分含有率を表現するデータ型
{
    public int stone;
    public int gus;
    public int ice;

    private float _temp;
    public float temp
    {
        get { return _temp; }
        // Every assignment, including the constructor's, is kept within -273..1500.
        set { _temp = Mathf.Clamp(value, -273, 1500); }
    }
    public GameObject gameObject;

    private static Color stoneColor;

    private static Color gusColor;

    private static Color iceColor;

    private static List<Color> stoneColors = new List<Color>()
    {
        new Color(0.3921f, 0.3921f, 0.3921f),
        new Color(0.6078f, 0.3176f, 0.0745f),
    };
    private static List<Color> gusColors = new List<Color>()
    {
        new Color(0.5529f, 0.4627f, 0.3372f),
        new Color(0.8941f, 0.7529f, 0.5372f),
    };
    private static List<Color> iceColors = new List<Color>()
    {
        new Color(0.7725f, 0.9215f, 0.9333f),
        new Color(0.2588f, 0.4156f, 0.9803f),
    };
    public PlanetPieceData(GameObject gameobject, int s, int g, int i, float t)
    {
        this.gameObject = gameobject;
        this.stone = s;
        this.gus = g;
        this.ice = i;
        this.temp = t;
    }

    public (float stonePercentage, float gusPercentage, float icePercentage) ToPercentage() //固体成分
    {
        float sum = stone + gus + ice;
        if (sum == 0)
        {
            // An empty cell gets equal thirds rather than dividing by zero.
            return (1f / 3f, 1f / 3f, 1f / 3f);
        }
        else
        {
            // sum is a float, so these divisions are not integer ones; e.g. 200, 100, 100 gives
            // 0.5, 0.25, 0.25.
            return (this.stone / sum, this.gus / sum, this.ice / sum);
        }
    }

    public Color ToColor()        //タプルを受け取って、Unityのカラーを返す       　　　　　　　　　　　　　
    {
        var (sp,gp,ip) = ToPercentage();
        //StoneGusIceのRGB値を受け取る

        float red = PlanetPieceData.stoneColor.r * sp + PlanetPieceData.gusColor.r * gp + PlanetPieceData.iceColor.r * ip;
        float green = PlanetPieceData.stoneColor.g * sp + PlanetPieceData.gusColor.g * gp + PlanetPieceData.iceColor.g * ip;
        float blue = PlanetPieceData.stoneColor.b * sp + PlanetPieceData.gusColor.b * gp + PlanetPieceData.iceColor.b * ip;
        Debug.Log(string.Format("sp : {0} , gp : {1}, ip : {2}",sp,gp,ip));
        Debug.Log(string.Format("red : {0} , green : {1} , blue : {2}",red, green, blue));
        // Heat pulls the mixed color toward pure red: 400 degrees gives a half blend, 800 or more
        // gives full red, and below zero leaves the mix untouched.
        var heatBlend = Mathf.Clamp(this.temp / 800f, 0, 1f);
        var redBlended = red * (1 - heatBlend) + Color.red.r * heatBlend;
        var greenBlended = green * (1 - heatBlend) + Color.red.g * heatBlend;
        var blueBlended = blue * (1 - heatBlend) + Color.red.b * heatBlend;
        Debug.Log(string.Format("red : {0} , green : {1} , blue : {2} (温度ブレンド後)", redBlended, greenBlended, blueBlended));

        

        // Alpha is fixed at 0.95 whatever the mix.
        return new Color(redBlended, greenBlended,  blueBlended,0.95F);
    }

    public static void ColorRandom()          //色をランダムに持ってくるメソッド
    {
        // Int Range excludes the max, so each index is 0 or 1.
        stoneColor = PlanetPieceData.stoneColors[UnityEngine.Random.Range(0, stoneColors.Count)];
        gusColor = PlanetPieceData.gusColors[UnityEngine.Random.Range(0, gusColors.Count)];
        iceColor = PlanetPieceData.iceColors[UnityEngine.Random.Range(0, iceColors.Count)];
    }

}
