/*
 * Loads sprite atlas descriptions from JSON text assets in Resources on Awake. It answers lookups
 * of an atlas's pixel size and of a named image's frame rectangle inside it. Each atlasJSONs entry
 * becomes one TextureAtlasInfo holding its frames and meta size. Lookups scan linearly by resource
 * name and return zeroes when nothing matches.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

internal class TextureFileInfo
{
	public string m_fileName;
	public Rect m_frame;
}

internal class TextureAtlasInfo
{
	public string m_atlasName;
	public Vector2 m_size;
	public ArrayList m_files = new ArrayList();
}

public class TextAtlasManager : MonoBehaviour {

	public string[] atlasJSONs;
	
	private ArrayList m_atlasDatas = new ArrayList();
	
	void Awake()
	{
		ParseAtlasJSONs();
	}

	public void ParseAtlasJSONs()
	{
		// Parsing runs once; a non-empty list means a previous call loaded data, but a call where
		// no asset loaded leaves the list empty, so the next call retries.
		if ( m_atlasDatas.Count > 0 )
		{
			return; // already parsed
		}
	
		for (int i = 0; i < atlasJSONs.Length; i++)
		{
			string totaltxt = string.Empty;

			TextAsset atlasJSON = (TextAsset)Resources.Load(atlasJSONs[i], typeof(TextAsset));

			StringReader reader = atlasJSON == null ? null : new StringReader(atlasJSON.text);

			// A missing asset is logged and skipped, so it gets no entry and its lookups return
			// zero.
			if (reader == null)
			{
				Debug.Log("puzzles.txt not found or not readable");
				continue;
			}
			
	        // All lines are joined with their line breaks dropped before parsing.
	        while(true)
			{
	            string s = reader.ReadLine();
	            if(s == null)
				{
					break;		
				}
	
				totaltxt += s;
				
	        }
	
			TextureAtlasInfo atlasInfo = new TextureAtlasInfo();
			atlasInfo.m_atlasName = atlasJSONs[i];

			IDictionary dict = ((IDictionary)(Json.Deserialize(totaltxt)));

			if ( dict != null )
			{
				
				IList frames = (IList)dict["frames"];
				
				if ( frames != null )
				{
					for (int j = 0; j < frames.Count; j++)
					{
						IDictionary frame = (IDictionary)frames[j];
						
						TextureFileInfo file_info = new TextureFileInfo();
						
						file_info.m_fileName = (string)(frame["filename"]);
	
						IDictionary frameDimen = ((IDictionary)frame["frame"]);
						if ( frameDimen != null )
						{
							// The casts to long need the parser to have produced boxed longs; any
							// other boxed type makes the unboxing throw.
							long x = (long)(frameDimen["x"]);
							long y = (long)(frameDimen["y"]);
							long w = (long)(frameDimen["w"]);
							long h = (long)(frameDimen["h"]);
							
							// For x 10, y 20, w 64, h 32, the rect starts at (10, 20) and is 64 by
							// 32 in the JSON's pixel units.
							file_info.m_frame = new Rect(x,y,w,h);
						}
						
						atlasInfo.m_files.Add(file_info);
					}
				}
				
				IDictionary meta = (IDictionary)dict["meta"];
				if ( meta != null )
				{
					IDictionary size = (IDictionary)meta["size"];
					if ( size != null )
					{
						long w = (long)(size["w"]);
						long h = (long)(size["h"]);
						
						atlasInfo.m_size = new Vector2(w,h);
					}
				}
				
				
			}
			
			// An atlas whose JSON fails to parse still gets an entry, with no files and zero size.
			m_atlasDatas.Add(atlasInfo);
			
		}
	}
	
	public Vector2 GetMetaDataFor(string jsonFileName)
	{
		for (int i = 0; i < m_atlasDatas.Count; i++)
		{
			TextureAtlasInfo atlas = (TextureAtlasInfo)(m_atlasDatas[i]);
			
			if ( atlas.m_atlasName == jsonFileName )
			{
				return atlas.m_size;
			}
		}
		
		// Vector2.zero signals an unknown atlas name.
		return Vector2.zero;
	}
	
	public Rect GetRectFor(string imageFileName, string jsonFileName)
	{
		for (int i = 0; i < m_atlasDatas.Count; i++)
		{
			TextureAtlasInfo atlas = (TextureAtlasInfo)(m_atlasDatas[i]);
			
			if ( atlas.m_atlasName == jsonFileName )
			{
				// If the image is absent here, later atlases with the same name are still
				// searched; the first matching file wins.
				for (int j = 0; j < atlas.m_files.Count; j++)
				{
					TextureFileInfo file = (TextureFileInfo)(atlas.m_files[j]);
					
					if ( file.m_fileName == imageFileName )
					{
						return file.m_frame;
					}
				}
				
			}
		}
		
		// An all-zero rect signals no match.
		return new Rect(0,0,0,0);

	}
}
