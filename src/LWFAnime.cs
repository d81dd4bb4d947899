/*
 * Plays LWF animations loaded from Unity Resources. Start installs loaders that read animation
 * data as TextAsset bytes and textures as Texture2D, each returning null when the asset is
 * missing, so startAnimation should run after Start.
 */
using LWF;

using UnityEngine;

public class LWFAnime : LWFObject
{
    private void Start()
    {
        setLoader();
    }

    public void startAnimation(string lwfFile, string imagePath)
    {
        Load(lwfFile, imagePath);
    }

    public void setOffset(float x, float y)
    {
        // Offsets are negated, so setOffset(10, 5) moves the animation by (-10, -5).
        Move(-x, -y);
    }

    private void setLoader()
    {
        SetLoader
        (
            name =>
            {
                var textAsset = Resources.Load(name) as TextAsset;

                if (textAsset == null)
                {
                    return null;
                }

                return textAsset.bytes;
            },
            name =>
            {
                var texAsset = Resources.Load(name) as Texture2D;

                if (texAsset == null)
                {
                    return null;
                }
                return texAsset;
            }
        );
    }
}
