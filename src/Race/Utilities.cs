/*
 * Static asset-loading helpers try a downloaded asset bundle through UpdateManager first and fall
 * back to Resources. Other helpers set layers, sorting layers and sorting orders on a GameObject
 * tree. Texture and TextAsset lookups are memoized in two static dictionaries keyed by the
 * requested path. Whatever the first lookup returns, including null, is stored and returned on
 * later calls until clearCache empties both dictionaries. Texture lookups also check two
 * downloaded hot-update folders on disk before trying the bundle and Resources.
 */
using UnityEngine;
using System;
using System.IO;
using LuaInterface;
using System.Collections.Generic;

namespace Race
{
    public class Utilities
    {
        /// <summary>
        /// Keys are the filePath passed in, not the trimmed file name, so two different paths that
        /// end in the same file get separate entries.
        /// </summary>
        public static Dictionary<string, Texture2D> textureCash = new Dictionary<string, Texture2D>();
        public static Dictionary<string, TextAsset> textAssetCash = new Dictionary<string, TextAsset>();

        /// <summary>
        ///  get asset prefab
        /// </summary>
		public static GameObject GetPrefab( string resPath )
		{
            return GetAsset<GameObject>( resPath );
		}

        /// <summary>
        /// Returns null without logging when neither the bundle nor Resources yields an object; an
        /// object of the wrong type also comes back as null through the as cast.
        /// </summary>
        public static T GetAsset<T>( string resPath) where T : UnityEngine.Object
        {
            UnityEngine.Object asset = null;

            UnityEngine.Object assetBundleAsset = UpdateManager.GetInstance().LoadBundle(resPath);
            if (null == assetBundleAsset)
            {
                asset = Resources.Load(resPath);
                if (null == asset)
                {
                    return null;
                }
            }
            else
            {
                asset = assetBundleAsset;
            }

            if (null == asset)
            {
                Debug.LogError("[Utilities] Cann't get asset:" + resPath);
            }

            return asset as T;
        }


        /// <summary>
        /// set GameObject Layer
        /// </summary>
		public static void SetLayer(GameObject obj, int layer, bool bChild )
		{
			obj.layer = layer;
            // With bChild true the recursion reaches the whole subtree, not just direct children.
            if (bChild)
            {
                Transform trans = obj.transform;
                int iChildCount = trans.childCount;
                for (int j = 0; j < iChildCount; j++)
                {
                    SetLayer(trans.GetChild(j).gameObject, layer, bChild);
                }
            }
		}

		public static void setLayerWithName( GameObject obj, string layerName, bool bChild)
		{
			SetLayer(obj, LayerMask.NameToLayer(layerName), bChild );
		}

		public static void setSortLayer( GameObject obj, string sortLayer)
		{
			// GetComponentsInChildren includes the object's own renderers, and the sorting layer
			// name is resolved again for each renderer.
			Renderer[] rendererArray = obj.GetComponentsInChildren<Renderer>();
			foreach( Renderer r in rendererArray)
			{
				r.sortingLayerID = SortingLayer.NameToID(sortLayer);
			}
		}

		public static void setSortOrder( GameObject obj, int sortOrder)
		{
			// Only MeshRenderer components are changed, so other renderer types keep their current
			// order.
			MeshRenderer[] rendererArray = obj.GetComponentsInChildren<MeshRenderer>();
			foreach( MeshRenderer r in rendererArray)
			{
				r.sortingOrder = sortOrder;
			}
		}


		public static Texture2D GetTexture( string filePath)
		{
			return GetTextureByType( filePath, ".png");
		}


        public static Texture2D GetTextureByType(string filePath, string ext)
        {
            return GetTextureByTypeAndAct( filePath, ext, null);
        }


		/// <summary>
		/// Lookup order is cache, then the actType folder (only when actType is not null), then the
		/// shared img folder, then the bundle, then Resources; the first hit is cached under
		/// filePath.
		/// </summary>
		public static Texture2D GetTextureByTypeAndAct(string filePath, string ext, string actType)
        {
            // add cache
            if (textureCash.ContainsKey(filePath))
            {
                return textureCash[filePath];
            }
            
			string fileName = Renvonor.FileUtils.GetFileName(filePath);
			//trim, delete root dir flag
			int rootIndex = fileName.LastIndexOf('/');
			if(rootIndex >= 0)
			{
				fileName = fileName.Substring(rootIndex+1);
			}

			//acitvity pictures try to find in local download file firstly
            string localActPath = null;
            bool fileExist = false;
			if( actType != null )
			{
                localActPath = Path.Combine(Download.DownloadManager.downloadDataPath, "hotupdate/actData/" + actType+"/"+fileName+ext);
                fileExist = File.Exists(localActPath);
				if(fileExist)
				{
					using WWW www = new WWW("file://"+ localActPath);
					// Spins until the local file read finishes so the texture can be returned
					// synchronously; the calling thread is blocked for the whole load.
					while(!www.isDone)
					{ }


                    // add cache
                    textureCash.Add(filePath, www.texture);

					return textureCash[filePath];
				}
			}

            localActPath = Path.Combine(Download.DownloadManager.downloadDataPath, "hotupdate/actData/img/" + fileName+ext);
            fileExist = File.Exists(localActPath);
			if(fileExist)
			{
				using WWW www = new WWW("file://"+ localActPath);
				while(!www.isDone)
				{ }

                // add cache
                textureCash.Add(filePath, www.texture);

				return textureCash[filePath];
			}
			
            UnityEngine.Object assetBundleAsset = UpdateManager.GetInstance().LoadBundle(filePath);
            // Uses UnityEngine.Object truthiness, so a null or destroyed bundle object falls
            // through to Resources; a bundle object that is not a Texture2D is cached as null.
            if (assetBundleAsset)
            {
                Texture2D texture = assetBundleAsset as Texture2D;

                // add cache
                textureCash.Add(filePath, texture);

                return texture;
            }

            // A null result is cached as well, so a missing texture is not searched for again
            // until clearCache runs.
            Texture2D textureInRes = Resources.Load<Texture2D>(filePath);
            // add cache
            textureCash.Add(filePath, textureInRes);

            return textureInRes;
        }


        public static void clearCache()
        {
            if(textureCash != null)
                textureCash.Clear();

            if (textAssetCash != null)
                textAssetCash.Clear();
        }


        public static TextAsset GetTextAsset(string filePath)
        {             
            if (textAssetCash.ContainsKey(filePath))
            {
                return textAssetCash[filePath];
            }

            string fileName = Renvonor.FileUtils.GetFileName(filePath);

            // Unlike the texture path, the bundle is looked up by the name from
            // FileUtils.GetFileName, while the cache and Resources use the full filePath.
            UnityEngine.Object assetBundleAsset = UpdateManager.GetInstance().LoadBundle(fileName);
            if (assetBundleAsset)
            {
                TextAsset textAsset = assetBundleAsset as TextAsset;

                textAssetCash.Add(filePath, textAsset);

                return textAsset;
            }

            TextAsset textAssetInRes = Resources.Load<TextAsset>(filePath);
            textAssetCash.Add(filePath, textAssetInRes);

            return textAssetInRes;
        }


    }
}
