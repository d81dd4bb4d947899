/*
 * Dresses a horse and jockey model with randomly chosen textures. initialize takes a root whose
 * first child holds the horse and whose third child holds the jockey. It draws nine random
 * indices, formats them as padded strings and loads textures from Resources by path. It then
 * assigns them to fixed material slots on the two skeleton renderers. Two horse textures always
 * use fixed paths.
 */
using UnityEngine;
using System;


public class RaceRandomTex
{
    private const string DIRECTORY_HORSE = "textures/horseAdult/";
    private const string DIRECTORY_JOCKEY = "textures/jockey/";

    private const string TEXTURE_SKIN_ADULT_CHESTNUT = "1";
    private const string TEXTURE_SKIN_ADULT_DARKCHESTNUT = "2";
    private const string TEXTURE_SKIN_ADULT_BAY = "3";
    private const string TEXTURE_SKIN_ADULT_DARKBAY = "4";
    private const string TEXTURE_SKIN_ADULT_BROWN = "5";
    private const string TEXTURE_SKIN_ADULT_BLACK = "6";
    private const string TEXTURE_SKIN_ADULT_GRAY = "7";
    private const string TEXTURE_SKIN_ADULT_WHITE = "8";

    public RaceRandomTex()
    {
    }

    public void initialize(Transform t)
    {
        // Each Next(n) returns 0 to n-1, and the increment shifts it to 1 to n. For example,
        // Next(12) returning 11 becomes 12.
        int numOfTextures = 12;
        Transform transform = t.GetChild(0);
        Transform child = t.GetChild(2);
        // A new System.Random seeded from the clock is created on every call.
        System.Random random = new System.Random();
        int iMin = random.Next(numOfTextures);
        iMin++;
        int iMax = random.Next(numOfTextures);
        iMax++;
        int iJockey = random.Next(numOfTextures);
        iJockey++;
        int iNum = random.Next(numOfTextures);
        iNum++;
        int iZekken = random.Next(8);
        iZekken++;
        int iHelmet = random.Next(8);
        iHelmet++;
        int iMark = random.Next(12);
        iMark++;
        int iColorV = random.Next(6);
        iColorV++;
        int iColorH = random.Next(12);
        iColorH++;

        // D2 pads to two digits, so 7 becomes "07", while D1 keeps one digit. Each string feeds
        // the path at its use below: the body path uses iZekken, and the helmet path uses iHelmet.
        string strhoseBody = string.Format("{0:D2}", iZekken);
        string strshadowRoll = string.Format("{0:D2}", iMax);
        string strBendage = string.Format("{0:D2}", iJockey);
        string strFullNumber = string.Format("{0:D2}", iNum);
        string strJockey = string.Format("{0:D2}", iHelmet);
        string strMenko = string.Format("{0:D2}", iMin);
        string strMark = string.Format("{0:D2}", iMark);
        string strColorV = string.Format("{0:D1}", iColorV);
        string strColorH = string.Format("{0:D2}", iColorH);

        // Resources.Load gives null for a missing path, and the "as" cast also gives null for a
        // non-texture, so that slot receives no texture.
        Texture t_body = Resources.Load("textures/horseAdult/body/Horse_body_" + strhoseBody) as Texture;
        Texture t_flaecha = Resources.Load("textures/horseAdult/mark/horse_mark_00000") as Texture;
        Texture t_bein = Resources.Load("textures/horseAdult/menko/horse_menko_" + strMenko) as Texture;
        Texture t_schweif = Resources.Load("textures/horseAdult/shadowRoll/Horse_ShadowRoll_" + strshadowRoll) as Texture;
        Texture t_gummiband = Resources.Load("textures/horseAdult/vantage/horse_bandage_" + strBendage) as Texture;
        Texture t_snareAusRadius = Resources.Load("textures/horseAdult/zekken/horse_zekken_01") as Texture;
        Texture t_snareInRadius = Resources.Load("textures/horseAdult/number/horse_numberB_" + strFullNumber) as Texture;
        Texture t_jockeyHelmte = Resources.Load("textures/jockey/jockey_helmet_" + strJockey) as Texture;
        Texture t_jockeyTops = Resources.Load("textures/jockey/jockey_tops_" + strMark) as Texture;
        Texture t_jockeyMark = Resources.Load("textures/jockey/jockey_topsmark_" + strColorV + "_" + strColorH) as Texture;
        // The horse renderer needs at least four materials and the jockey renderer at least three,
        // since slot indices are fixed.
        Renderer renderer = transform.FindChild("HorseSkeleton2").FindChild("Reference").renderer;
        Renderer renderer2 = child.FindChild("jockeySkeleton 2").FindChild("hips 2").renderer;
        renderer.materials[1].SetTexture("_MainTex", t_gummiband);
        renderer.materials[2].SetTexture("_MainTex", t_snareAusRadius);
        renderer.materials[2].SetTexture("_DecalTex", t_snareInRadius);
        renderer.materials[3].SetTexture("_MainTex", t_body);
        renderer.materials[3].SetTexture("_DecalTex", t_flaecha);
        renderer.materials[0].SetTexture("_MainTex", t_bein);
        renderer.materials[0].SetTexture("_DecalTex", t_schweif);
        // Jockey slot 2 takes both a main and a decal texture.
        renderer2.materials[1].SetTexture("_MainTex", t_jockeyHelmte);
        renderer2.materials[2].SetTexture("_DecalTex", t_jockeyMark);
        renderer2.materials[2].SetTexture("_MainTex", t_jockeyTops);

    }
}
