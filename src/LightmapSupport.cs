/*
 * Edits scene lightmaps in a read, change, write cycle: begin reads LightmapSettings.lightmaps,
 * the set and clear methods change entries in that array, and end assigns it back. The static
 * helpers run this cycle and record the model name in DataManager, so a repeated call for the same
 * model does nothing.
 */
using UnityEngine;

public class LightmapSupport
{
	private LightmapData[] lightmapData;

	public LightmapSupport()
	{

	}

	// 読むために待機状態にする.
	public void begin()
	{
		lightmapData = LightmapSettings.lightmaps;
	}

	// 差し替え完了理由.
	public void end()
	{
		LightmapSettings.lightmaps = lightmapData;
	}

	// 差し替え処理.
	public void setNear(int index, string path)
	{
		lightmapData[index].lightmapNear = Resources.Load(path) as Texture2D;
	}

	// 差し替え処理.
	public void setFar(int index, string path)
	{
		// ライトマップが取得したものより少ない場合にはエラーとなるのでここで処理を止める.
		if(index >=  lightmapData.Length)
		{
			return;
		}
		lightmapData[index].lightmapFar = Resources.Load(path) as Texture2D;
	}

	//近景を外す処理.
	public void clearNear(int index, string path)
	{
		lightmapData[index].lightmapNear = null;
	}

	//遠景を外す処理.
	public void clearFar(int index)
	{
		if(index >=  lightmapData.Length)
		{
			return;
		}
		lightmapData[index].lightmapFar = null;
	}

	//ライトマップ数の取得.
	public int getCount()
	{
		return lightmapData.Length;
	}

	//伝えられた値でライトマップをロードしてライトマップを再設定する.
	//何もしない場合は、データを引く際コストがかかってしまうので判定する.
	//これを直接使用してください.
	public static void changeLightmap( string modelName, int count )
	{
		if( DataManager.Instance.lightmapName.CompareTo( modelName ) != 0 )
		{
			LightmapSupport ls = new LightmapSupport();
			ls.begin();
			// Loads LightmapFar-0 up to LightmapFar-(count-1) from lightmaps/modelName; setFar
			// skips indexes past the current lightmap count.
			for( int idx = 0; idx < count; idx ++ )
			{
				ls.setFar( idx, "lightmaps/" + modelName + "/LightmapFar-" + idx );
			}
			ls.end();
			DataManager.Instance.lightmapName = modelName;
		}

	}

	//ライトマップをクリアする.
	public static void clearLightmap()
	{
		// An empty name means nothing is loaded, so clearing is skipped.
		if (DataManager.Instance.lightmapName.CompareTo(string.Empty) != 0)
		{
			LightmapSupport ls = new LightmapSupport();
			ls.begin();
			int lightnum = ls.getCount();
			for(int idx = 0; idx < lightnum; idx ++)
			{
				ls.clearFar(idx);
			}
			ls.end();
			DataManager.Instance.lightmapName = string.Empty;
		}
	}
}
