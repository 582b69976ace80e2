/*
 * Keeps one persistent, lazily created holder that maps caller-chosen names to prefabs, textures
 * and raw path strings. Prefabs and textures are loaded from Resources when they are added, while
 * asset entries store only the path. Every static method goes through GetInstance, so the first
 * static call creates the holder. Lookups return null when the table has not been created yet or
 * the name is absent.
 */
using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// Each of the three tables stays null until its first Add call.
/// </summary>
public class AssetHolderClass : MonoBehaviour {
	[NonSerialized]
	private static AssetHolderClass instance;
	private Hashtable Prefabs;
 	private Hashtable Textures;
	private Hashtable Assets;

	public static AssetHolderClass GetInstance() {
		// Unity's bool test on a destroyed component is false, so a destroyed holder is replaced
		// by a new one.
		if(instance)
		{
			return instance;
		}
		else
		{
    		GameObject gameObject = new GameObject();
			gameObject.name = "AssetHolder";
			instance = (AssetHolderClass)gameObject.AddComponent(typeof(AssetHolderClass));
			// Keeps the holder and its tables alive across scene loads.
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			return instance;
		}
	}

	public virtual void AddPrefab(string name, string path) {
		if(Prefabs == null)
		{
			Prefabs =  new Hashtable ();
		}
		
		// A name holding null from a failed load is still taken, so it is replaced too.
		if (Prefabs.ContainsKey(name))
		{
			Debug.Log("Prefab's name already taken but will be replaced!");
			Prefabs[name] = Resources.Load(path) as GameObject;
		}
		else
		{
			// If the path does not load as a GameObject, the 'as' cast stores null under the name.
			Prefabs.Add(name, Resources.Load(path) as GameObject);
		}
	}

	public virtual void AddTexture(string name, string path){
		if(Textures == null)
		{
			Textures =  new Hashtable ();
		}
		
		if (Textures.ContainsKey(name))
		{
			Debug.Log("Texture's name already taken but will be replaced!");
			Textures[name] = Resources.Load(path) as Texture;
		}
		else
		{
			Textures.Add(name, Resources.Load(path) as Texture);
		}
	}

	public virtual void AddAsset(string name, string path){
		if(Assets == null)
		{
			Assets =  new Hashtable ();
		}
		
		// Unlike AddPrefab and AddTexture, this tests the stored value rather than the key.
		if (Assets[name] != null)
		{
			Debug.Log("Asset's name already taken but will be replaced!");
			Assets[name] = path;
		}
		else
		{
			Assets.Add(name, path);
		}
	}

	public virtual Texture GetTextures(string name){
		// The Hashtable indexer yields null for a missing name, so the cast returns null instead
		// of throwing.
		return Textures == null ? null : (Texture)Textures[name];
	}

	public virtual GameObject GetPrefabs(string name){
		return Prefabs == null ? null : (GameObject)Prefabs[name];
	}

	public virtual string GetAssets(string name){
		return Assets == null ? null : (string)Assets[name];
	}

	/// <summary>
	/// Only the prefab and texture tables are emptied; stored asset paths are kept.
	/// </summary>
	public virtual void Clear() {
		if(Prefabs != null)
		{
			Prefabs.Clear();
		}
		Prefabs =  null;
		
		if(Textures != null)
		{
			Textures.Clear();
		}
		Textures =  null;
	}

	public static void ClearAll()
	{
		GetInstance().Clear();
	}

	public static void AddPrefabs(string name, string path)
	{
		GetInstance().AddPrefab(name, path);
	}

	public static void AddTextures(string name, string path)
	{
		GetInstance().AddTexture(name, path);
	}

	public static void AddAssets(string name, string path)
	{
		GetInstance().AddAsset(name, path);
	}

	public static Texture GetTexture(string name)
	{
		return GetInstance().GetTextures(name);
	}

	public static GameObject GetPrefab(string name)
	{
		return GetInstance().GetPrefabs(name);
	}

	public static string GetAsset(string name)
	{
		return GetInstance().GetAssets(name);
	}
}
