using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Fills an atlas's sprite list from a TexturePacker JSON (hash) description. Each frame becomes a
/// sprite named after its file without the extension, with its rectangle in the atlas texture and,
/// when the frame was trimmed, the transparent border cut away as padding.
/// </summary>
public class NGUIJsonTool
{
	public static void LoadSpriteData(UIAtlas atlas, TextAsset json)
	{
		JsonData frames = JsonMapper.ToObject(json.text)["frames"];
		atlas.spriteList.Clear();
		foreach (string file in frames.Keys)
		{
			JsonData item = frames[file];
			JsonData frame = item["frame"];
			UISpriteData sprite = new UISpriteData();
			sprite.name = Path.ChangeExtension(file, null);
			sprite.x = (int)frame["x"];
			sprite.y = (int)frame["y"];
			sprite.width = (int)frame["w"];
			sprite.height = (int)frame["h"];
			if ((bool)item["trimmed"])
			{
				JsonData offset = item["spriteSourceSize"];
				JsonData size = item["sourceSize"];
				sprite.paddingLeft = (int)offset["x"];
				sprite.paddingTop = (int)offset["y"];
				sprite.paddingRight = (int)size["w"] - sprite.width - sprite.paddingLeft;
				sprite.paddingBottom = (int)size["h"] - sprite.height - sprite.paddingTop;
			}
			atlas.spriteList.Add(sprite);
		}
	}
}
