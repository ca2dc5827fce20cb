/*
 * Builds UIAtlas objects at runtime from image files on disk, so UISprite widgets can show
 * pictures that are not packed into a prebuilt atlas. Each load looks for the file under the
 * streaming path or the download path held by the DBManager fetched in Start. It wraps the texture
 * in a material and a UIAtlas holding one sprite, then caches that atlas by path in one of three
 * dictionaries: card and background images, advertisement banners, or illustration backgrounds.
 * Later requests for a cached path reuse the atlas instead of reading the file again. Each cache
 * has its own release method that destroys the textures, materials and objects it created and
 * empties the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object=UnityEngine.Object;



//图集管理类
public class AtlasManager : DataStorageMonoBehaviour
{
		//数据管理
		DBManager m_DBMgr;

		/// <summary>
		/// Main cache for card and background atlases. A key is the image path given to
		/// F_ChangeImageAtlas, a typed name built by CreatRes, or a randomised clone key. Each
		/// value owns the texture, material and holder object that the release methods destroy.
		/// </summary>
		Dictionary<string ,ManualRes>  m_resDic = new Dictionary<string , ManualRes>();

		//专属
		public enum ImageType
		{
				Icon,
				Monster,				
				Background,
				/// <summary>
				/// Chapter gets no folder prefix in GetPathByType and no name suffix in CreatRes.
				/// </summary>
				Chapter,
				/// <summary>
				/// Null makes CreatRes name its single sprite "Image" and key the entry by the bare
				/// image name; the other values add a type suffix there instead.
				/// </summary>
				Null
		};

		//UIAtlas图集类型
		public enum SpriteType
		{
				FilledSprite,
				SlicedSprite
		};
	
		//图集结果
		private class ManualRes
		{
				//图片
				public Texture2D m_Img;
				//图集
				public UIAtlas m_Atlas;
				//材质
				public Material m_mat;
				//游戏对象
				public GameObject m_ResObj;
				//图集显示的名称
				public string m_SpringName = "Image";
				//image图集
				public List<UISprite> nSpriteList = new List<UISprite>();
		};

		//图集资源预制
		public GameObject n_ADPrefab;
		//广告条
		private Dictionary<string ,UIAtlas> n_ADDic = new Dictionary<string , UIAtlas>();

		//根据卡牌ID获取图片名称
		public string GetPicPathByCardId(int nCardId)
		{
				// Fallback picture name, returned when the id matches none of the four config
				// tables.
				string nPicName = "JS_0020.png";
				// Tables are checked in order: general cards, weapons, props, shatters. The first
				// one that claims the id supplies the name, so an id present in two tables
				// resolves to the earlier one.
				if(m_DBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
				{
						nPicName = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
				}
				else if(m_DBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
				{
						nPicName = m_DBMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
				}
				else if(m_DBMgr.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
				{
						nPicName = m_DBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
				}
				else if(m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
				{
						nPicName = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
				}
				return nPicName;
		}

		/// <summary>
		/// Width and height become the size of the single "AD" sprite, placed at the texture's
		/// corner (0,0); with the defaults of 0 the sprite rect is empty.
		/// </summary>
		public void F_ChangeADImageAtlas(UISprite nSprite , string nImagePath , float nImageWidth = 0 , float nImageHeight = 0 , string nImageName = "")
		{
				// Set only once the sprite is bound to an atlas; false sends control to the
				// fallback lookup below.
				bool isFind = false;
				//读取路径
				if(!n_ADDic.ContainsKey(nImagePath))
				{
						if(System.IO.File.Exists(nImagePath))
						{
								Material nMat = new Material(Shader.Find("Unlit/Transparent Colored"));
								byte[] textureFileByte = System.IO.File.ReadAllBytes(nImagePath);
								// LoadImage replaces the 1024x1024 placeholder size with the
								// decoded image's own size.
								Texture2D nTextTure = new Texture2D(1024 , 1024);
								nTextTure.LoadImage(textureFileByte);
								nMat.mainTexture = nTextTure;
								// Each banner gets its own copy of n_ADPrefab carrying the new
								// UIAtlas. The copy is named after the path and deactivated after
								// binding, so it serves only as a data holder.
								GameObject nObj = Instantiate(n_ADPrefab , Vector3.zero , Quaternion.identity) as GameObject;
								nObj.AddComponent<UIAtlas>().spriteMaterial = nMat;
								nObj.name = nImagePath;
								UIAtlas nAtlas = nObj.GetComponent<UIAtlas>();
								// Cached under the exact path given, so a second call with the
								// same path takes the else branch and reuses this atlas without
								// touching the disk.
								n_ADDic.Add(nImagePath , nAtlas);
								UIAtlas.Sprite nSpriteItem = new UIAtlas.Sprite();
								nSpriteItem.name = "AD";
								nSpriteItem.outer.Set(0 , 0 , nImageWidth , nImageHeight);
								nObj.GetComponent<UIAtlas>().spriteList.Add(nSpriteItem);
								nSprite.atlas = nObj.GetComponent<UIAtlas>();
								nSprite.spriteName = "AD";
								nObj.SetActiveRecursively(false);
								isFind = true;
						}
				}
				else
				{
						UIAtlas nAtlas = n_ADDic[nImagePath];
						nSprite.atlas = nAtlas;
						nSprite.spriteName = "AD";
						isFind = true;
				}
				//如果没有加载成功则自动转到下载目录获取
				if(isFind == false)
				{
						// Fallback uses the file name alone under the streaming Img folder, e.g.
						// name "a.png" gives V_StreamPath + "/Img/a.png". This path is its own
						// cache key, separate from the first one.
						string PicPath = m_DBMgr.V_StreamPath + "/Img/" + nImageName;
						if(!n_ADDic.ContainsKey(PicPath))
						{
								bool exitsFile2 = false;
								// On iPhone the streaming folder is read through WWWExt rather
								// than System.IO, for both the existence check and the texture.
								if(Application.platform == RuntimePlatform.IPhonePlayer)
								{
										exitsFile2 = WWWExt.Exists(PicPath);
								}
								else
								{
										exitsFile2 = File.Exists(PicPath);
								}
								
								//如果文件存在则加载图片
								if(exitsFile2 == true)
								{
										Material nMat = new Material(Shader.Find("Unlit/Transparent Colored"));
										if(Application.platform == RuntimePlatform.IPhonePlayer)
										{
												nMat.mainTexture = WWWExt.readTexture2D(PicPath);
										}
										else
										{
												byte[] textureFileByte = System.IO.File.ReadAllBytes(PicPath);
												Texture2D texture = new Texture2D(1024 , 1024);
												texture.LoadImage(textureFileByte);
												nMat.mainTexture = texture;
										}
	
										GameObject nObj = Instantiate(n_ADPrefab , Vector3.zero , Quaternion.identity) as GameObject;
										nObj.AddComponent<UIAtlas>().spriteMaterial = nMat;
										nObj.name = PicPath;
										UIAtlas nAtlas = nObj.GetComponent<UIAtlas>();
										n_ADDic.Add(PicPath , nAtlas);
										UIAtlas.Sprite nSpriteItem = new UIAtlas.Sprite();
										nSpriteItem.name = "AD";
										nSpriteItem.outer.Set(0 , 0 , nImageWidth , nImageHeight);
										nObj.GetComponent<UIAtlas>().spriteList.Add(nSpriteItem);
										
										nSprite.atlas = nObj.GetComponent<UIAtlas>();
										nSprite.spriteName = "AD";
										nObj.SetActiveRecursively(false);
								}
						}
						else
						{
								UIAtlas nAtlas = n_ADDic[PicPath];
								nSprite.atlas = nAtlas;
								nSprite.spriteName = "AD";
						}
				}
		}	
		/// <summary>
		/// Destroys the texture, material and holder object of every cached banner atlas, then
		/// empties the cache so the next F_ChangeADImageAtlas call reloads from disk.
		/// </summary>
		public void F_ClearADAtlas()
		{
				// Entries are only read inside the loop; the dictionary is cleared after it,
				// because removing entries during enumeration would throw.
				foreach(var item in n_ADDic.Keys)
				{
						UIAtlas nATtlas = n_ADDic[item];
						if(nATtlas != null)
						{
								if(nATtlas.spriteMaterial != null)
								{
										if(nATtlas.spriteMaterial.mainTexture != null)
												Destroy(nATtlas.spriteMaterial.mainTexture);
										Destroy(nATtlas.spriteMaterial);
								}
								if(nATtlas.gameObject != null)
								{
										Destroy(nATtlas.gameObject);
										nATtlas = null;
								}
						}
				}
				n_ADDic.Clear();
		}
//------------------------------------------------------------------------------------------------------------	

		//插画界面背景图片加载
		private int n_IllstrantionsBGImgPositionX = 175;
		/// <summary>
		/// With X = 175 above, every illustration sprite is cut from the rect at (175, 2) sized
		/// 610x700, which reaches x = 785 and y = 702 in the texture.
		/// </summary>
		private int n_IllstrantionsBGImgPositionY = 2;
		private int n_IllstrantionsBGImgWidth = 610;
		private int n_IllstrantionsBGImgHeight = 700;
		//插画Atlas管理
		Dictionary<string , UIAtlas> n_IllstrationsBGImgAtlasDic = new Dictionary<string , UIAtlas>();
		/// <summary>
		/// Tries the streaming IllustrationsImg folder first, then the download path, and caches
		/// each under its full path. The sprite is left unchanged when neither file exists.
		/// </summary>
		public void F_ChangeIllstrationsBGImgAtlas(UISprite nSprite , string nImageName = "")
		{
				bool isFind = false;
				string nStreamPath = m_DBMgr.V_StreamPath + "/IllustrationsImg/" + nImageName;
				// No separator is inserted here, so V_ResPath must already end with one for this
				// to name a file inside that folder.
				string nDownloadPath = m_DBMgr.V_ResPath + nImageName;
				if(!n_IllstrationsBGImgAtlasDic.ContainsKey(nStreamPath))
				{
						// Returns false without touching the sprite when the file is missing,
						// which lets the download path be tried below.
						isFind = F_CreateIllstrantionAtlasAndSetSprite(nSprite , nStreamPath);
						Debug.Log("nStreamPath = " + nStreamPath);
				}
				else
				{
						UIAtlas nAtlas = n_IllstrationsBGImgAtlasDic[nStreamPath];
						Debug.Log("nStreamPath1 = " + nStreamPath + " nAtlas = " + nAtlas);
						F_SetIllstrantiosSprite(nSprite , nAtlas);
						isFind = true;
				}
				
				if(isFind == false)
				{
						if(!n_IllstrationsBGImgAtlasDic.ContainsKey(nDownloadPath))
						{
								isFind = F_CreateIllstrantionAtlasAndSetSprite(nSprite , nDownloadPath);
								Debug.Log("nDownloadPath = " + nDownloadPath);
						}	
						else
						{
								UIAtlas nAtlas = n_IllstrationsBGImgAtlasDic[nDownloadPath];
								Debug.Log("nDownloadPath1 = " + nDownloadPath + " nAtlas = " + nAtlas);
								F_SetIllstrantiosSprite(nSprite , nAtlas);
						}
				}
		}
		
		//利用指定路径创建图集
		private bool F_CreateIllstrantionAtlasAndSetSprite(UISprite nSprite , string nImgPath)
		{
				bool isCreate = false;
				// Creates the atlas only when the file exists. The atlas is cached under nImgPath
				// before the sprite is bound, so later calls with the same path go through
				// F_SetIllstrantiosSprite instead.
				if(System.IO.File.Exists(nImgPath))
				{
						Material nMat = new Material(Shader.Find("Unlit/Transparent Colored"));
						byte[] textureFileByte = System.IO.File.ReadAllBytes(nImgPath);
						Texture2D nTextTure = new Texture2D(1024 , 1024);
						nTextTure.LoadImage(textureFileByte);
						nMat.mainTexture = nTextTure;
						GameObject nObj = Instantiate(n_ADPrefab , Vector3.zero , Quaternion.identity) as GameObject;
						nObj.AddComponent<UIAtlas>().spriteMaterial = nMat;
						nObj.name = nImgPath;
						UIAtlas nAtlas = nObj.GetComponent<UIAtlas>();
						n_IllstrationsBGImgAtlasDic.Add(nImgPath , nAtlas);
						UIAtlas.Sprite nSpriteItem = new UIAtlas.Sprite();
						// Must match the name F_SetIllstrantiosSprite assigns, because cached
						// atlases are bound by sprite name alone.
						nSpriteItem.name = "IllstrantionsImgBG";
						nSpriteItem.outer.Set(n_IllstrantionsBGImgPositionX , n_IllstrantionsBGImgPositionY , n_IllstrantionsBGImgWidth , n_IllstrantionsBGImgHeight);
						nObj.GetComponent<UIAtlas>().spriteList.Add(nSpriteItem);
						nSprite.atlas = nAtlas;
						nSprite.spriteName = "IllstrantionsImgBG";
						nObj.SetActiveRecursively(false);
						isCreate = true;
				}
				return isCreate;
		}
		//从指定Atlas设置Sprite
		private void F_SetIllstrantiosSprite(UISprite nSprite , UIAtlas nAtlas)
		{
				// Binds by name only, which relies on the atlas having been built by
				// F_CreateIllstrantionAtlasAndSetSprite with the "IllstrantionsImgBG" sprite.
				nSprite.atlas = nAtlas;
				nSprite.spriteName = "IllstrantionsImgBG";
		}
		//清除指定Atlas
		public void F_ClearIllstrantiosAtlas()
		{
				// Same teardown as F_ClearADAtlas, applied to the illustration cache.
				foreach(var item in n_IllstrationsBGImgAtlasDic.Keys)
				{
						UIAtlas nATtlas = n_IllstrationsBGImgAtlasDic[item];
						if(nATtlas != null)
						{
								if(nATtlas.spriteMaterial != null)
								{
										if(nATtlas.spriteMaterial.mainTexture != null)
												Destroy(nATtlas.spriteMaterial.mainTexture);
										Destroy(nATtlas.spriteMaterial);
								}
								if(nATtlas.gameObject != null)
								{
										Destroy(nATtlas.gameObject);
										nATtlas = null;
								}
						}
				}
				n_IllstrationsBGImgAtlasDic.Clear();
		}






		/// <summary>
		/// Every loader reads V_StreamPath or V_ResPath from this DBManager. It must sit on the
		/// same GameObject, and Start must run before any load, or m_DBMgr is null.
		/// </summary>
		void Start ()
		{
				m_DBMgr = this.GetComponent<DBManager>();
		}
		/*
				imgPath	:	图片路径
				imgName	: 	图片名字
				imgRect	:	图集大小
				nImageType: 	图片类型（ Icon：卡牌头像，Monster副本怪物，Background：卡牌大图片，Null无） 
				clone: 			是否克隆副本
				n_SpriteType: 	UIAtlas图集类型，FilledSprite(进度条)，SlicedSprite(滚动背影)

				所有图集的加载规则：如果是副本则加副本标识，先加载StreamAssets目录的图片，不存在则加载
				下载路径的资源，都不存在直接返回。--->注：（Window 64位上无法直接加载文件，先转化为2进制数组（byte[])）. 

				图集大小的设置各类图片的大小不一致，导致图集(UISprite)与加载出来的图片(UITexture)大小不一致，
				所以设置了UISprite宽高并设为紧贴大小以后图片也会跟着变形导致图形显示不正常，所以设成图片大小可以修正此问题。
		*/
		public bool F_ChangeImageAtlas(GameObject Image, string ImagePath,Rect ImageRect,SpriteType n_SpriteType = SpriteType.FilledSprite,string nImageName = "",ImageType nImageType=ImageType.Icon,bool clone = false,bool original = false)
		{
				//init.
				bool isFind = true;
				//返回图片名字
				string spriteName = string.Empty;
				//当图片已经加载过就不用加载图片
				if(Image != null && ImagePath != string.Empty)
				{
						// Loads when the path is not cached yet or a clone is requested; a cached
						// path without clone skips straight to binding below. A null Image or
						// empty path does nothing and still returns true.
						if (!m_resDic.ContainsKey(ImagePath) || Convert.ToBoolean(clone))
						{
								//目录路径访问
								string FilePath = Path.Combine(m_DBMgr.V_StreamPath , "Img/" + ImagePath);
								//iphone平台无法访问直接读取数组
								bool exitsFile = false;
								// Stays true unless the file is found only in the download folder.
								// That flag decides below whether iPhone reads through WWWExt.
								bool isExitsStreamFile = true;	//ture:在StreamFile目录 ; False:在下载目录
								if(Application.platform == RuntimePlatform.IPhonePlayer)
								{
										exitsFile = WWWExt.Exists(FilePath);
								}
								else
								{
										exitsFile = File.Exists(FilePath);
								}
								Debug.Log("1 exits:"+exitsFile+", FilePath:"+FilePath);
								//如果文件不存在那么读取下载目录
								if(!exitsFile)
								{	
										// The download-folder fallback joins the bare ImagePath,
										// e.g. "HeadIco/a.png" under V_ResPath, and checks with
										// System.IO on every platform.
										FilePath = Path.Combine(m_DBMgr.V_ResPath,ImagePath);
										exitsFile = File.Exists(FilePath);
										Debug.Log("下载路径为："+FilePath+", exits:"+exitsFile);
										if(exitsFile == true)
										{
												isExitsStreamFile = false;
										}
										else	//如果都不存在则直接返回
										{
												// The file is in neither location: no atlas is made,
												// the sprite is untouched, and the caller gets
												// false. This is the only false result of the
												// method.
												return false;
										}
								}
								if(exitsFile)
								{
										Texture2D textTure;
										if (Application.platform == RuntimePlatform.IPhonePlayer && isExitsStreamFile)
										{
												textTure = WWWExt.readTexture2D(FilePath);
										}
										else
										{
												// The rect size only sizes the new texture;
												// LoadImage then resizes it to the file's own
												// dimensions.
												int nImageWidth = (int)ImageRect.width;
												int nImageHeight = (int)ImageRect.height;
												byte[] textureFileByte = System.IO.File.ReadAllBytes(FilePath);
												textTure = new Texture2D(nImageWidth , nImageHeight,TextureFormat.RGB24 , false);
												textTure.LoadImage(textureFileByte);
										}

										// Both calls pass ImageType.Null, so CreatRes names the
										// sprite "Image" and keys the entry by ImagePath. Only the
										// clone call keeps the returned key, which may be a
										// randomised one.
										if(Convert.ToBoolean(clone) == false)
										{
												CreatRes(ImagePath, textTure, ImageRect, ImageType.Null,clone,original);
										}
										else
										{
												spriteName = CreatRes(ImagePath, textTure, ImageRect, ImageType.Null,clone,original);
										}
								}
								else
								{
										//本地加载
										switch(nImageType)
										{
										case ImageType.Icon:
												spriteName += "_Icon";
												break;
										case ImageType.Monster:
												spriteName += "_Monster";
												break;
										case ImageType.Background:
												spriteName += "_Background";
												break;
										}
										isFind = false;		
										spriteName = m_DBMgr.V_ResPath+nImageName+spriteName;

										if(!m_resDic.ContainsKey(spriteName) || Convert.ToBoolean(clone))
										{
												int tex_WType = 0;
												int tex_HeitType = 0;
												GetPNGWH(spriteName,out tex_WType,out tex_HeitType);
	
												Debug.Log("Docuent = " + m_DBMgr.V_ResPath + nImageName);
												byte[] textureFileByte;
												if(System.IO.File.Exists(m_DBMgr.V_ResPath+nImageName))
												{
														textureFileByte = System.IO.File.ReadAllBytes(m_DBMgr.V_ResPath+nImageName);
														Debug.Log("Docuent = " + m_DBMgr.V_ResPath + nImageName);
												}
												else if (Application.platform == RuntimePlatform.IPhonePlayer)
												{
														textureFileByte = WWWExt.readBytes(m_DBMgr.V_StreamPath + "/Img/" + nImageName);
												}
												else
												{
														textureFileByte = System.IO.File.ReadAllBytes(m_DBMgr.V_StreamPath + "/Img/" + nImageName);
												}

												Texture2D texture = new Texture2D(1024,1024);

												texture.LoadImage(textureFileByte);

												Rect re = new Rect(0,0,119,120);
												switch(nImageType)
												{
												case ImageType.Icon:
														re = new Rect(0,0,119,120);
														break;
												case ImageType.Monster:
														re = new Rect(306,0,206,129);
														break;
												case ImageType.Background:
														re = new Rect(0,151,512,361);
														break;
												}
												spriteName = CreatRes(m_DBMgr.V_ResPath+nImageName,  texture,  re, nImageType,clone,original);
										}
								}
						}
						// The cached entry for ImagePath is applied first, then any returned clone
						// key, so with a clone the later assignment wins. Each bound UISprite is
						// also recorded in its entry's list so F_RemoveAllAtlas and
						// F_RemoveAtlasForMonst can detach it.
						if(m_resDic.ContainsKey(ImagePath))
						{
								Image.GetComponent<UISprite>().atlas = m_resDic[ImagePath].m_Atlas;	
								Image.GetComponent<UISprite>().spriteName = m_resDic[ImagePath].m_SpringName;
								m_resDic[ImagePath].nSpriteList.Add(Image.GetComponent<UISprite>());
						}
						if(m_resDic.ContainsKey(spriteName))
						{
								Image.GetComponent<UISprite>().atlas = m_resDic[spriteName].m_Atlas;
								Image.GetComponent<UISprite>().spriteName = m_resDic[spriteName].m_SpringName;
								m_resDic[spriteName].nSpriteList.Add(Image.GetComponent<UISprite>());
						}
				}
				// true covers both a successful load and the do-nothing case; only missing files
				// give false.
				return true;
		}

		//背景图集
		public void F_ChangeBGAtlas(GameObject ImageBG, string ImagePath, SpriteType n_SpriteType)
		{
			// Uses a full background rect of 640x895; the load result is discarded here.
			F_ChangeImageAtlas(ImageBG, ImagePath, new Rect(0, 0, 640,895), n_SpriteType);
		}
		public bool F_ChangeBGAtlas(GameObject ImageBG, string ImagePath, SpriteType n_SpriteType, Rect rect)
		{
			return F_ChangeImageAtlas(ImageBG, ImagePath, rect, n_SpriteType);
		}

		//卡牌图集
		public bool F_ChangeCardAtlas(GameObject Image, string nImagePath, ImageType nImageType, SpriteType nSpriteType = SpriteType.FilledSprite,bool clone = false, bool original = false)
		{
				bool bl = true;
				// The cache key gets a folder prefix by type, e.g. Icon "a.png" gives
				// "HeadIco/a.png", which is then searched under both the streaming Img folder and
				// the download folder.
				string CardPath = GetPathByType(nImagePath, nImageType);
				//根据图片类型来调用接口
				switch(nImageType)
				{
						// Each type passes its own rect size: Icon 119x120, Monster 206x129,
						// Background 512x361, Chapter 180x230. ImageType.Null matches no case and
						// returns true without loading anything.
						case ImageType.Icon:
								bl = F_ChangeImageAtlas(Image, CardPath,new Rect(0,0,119,120),SpriteType.FilledSprite,nImagePath, nImageType,clone,original);	
								break;
						case ImageType.Monster:
								bl = F_ChangeImageAtlas(Image, CardPath,new Rect(0,0,206,129),SpriteType.FilledSprite, nImagePath, nImageType,clone,original);
								break;
						case ImageType.Background:
								bl = F_ChangeImageAtlas(Image, CardPath,new Rect(0,0,512,361),SpriteType.FilledSprite, nImagePath,nImageType,clone,original);
								break;
						case ImageType.Chapter:
								bl = F_ChangeImageAtlas(Image, CardPath,new Rect(0,0,180,230),SpriteType.FilledSprite, nImagePath, nImageType,clone,original);
								break;
				}
				return bl;
		}
		
		//创图集
		private string CreatRes(string ImgName, Texture2D TextureData, Rect ImageRect, ImageType nImageType = ImageType.Null, bool clone = false, bool useTextureSize = false)
		{
				//init.
				string spriteName = string.Empty;
				// An existing key without clone returns an empty string and creates nothing, so
				// callers look the entry up by their own key.
				if (!m_resDic.ContainsKey(ImgName) || Convert.ToBoolean(clone))
				{
						ManualRes tempRes = new ManualRes();
						//材质设置
						tempRes.m_Img = TextureData;
						tempRes.m_Img.name = ImgName;
						tempRes.m_mat = new Material(Shader.Find("Unlit/Transparent Colored"));
						tempRes.m_mat.name = ImgName+"_mat";
						tempRes.m_mat.mainTexture = tempRes.m_Img;
						tempRes.m_ResObj = new GameObject();
						tempRes.m_ResObj.name = ImgName;
						// The holder's name is what F_RemoveAtlasForMonst inspects for "_bg".
						if(clone)
							tempRes.m_ResObj.name += "(Clone)";

						// The holder sits at the origin with zero scale and is deactivated. It
						// only carries the UIAtlas component that owns the material.
						tempRes.m_ResObj.transform.localPosition = new Vector3(0,0,0);
						tempRes.m_ResObj.transform.localScale = new Vector3(0,0,0);
						tempRes.m_ResObj.transform.localRotation = Quaternion.identity;
						tempRes.m_ResObj.SetActiveRecursively(false);
						tempRes.m_Atlas = tempRes.m_ResObj.AddComponent<UIAtlas>();
						tempRes.m_Atlas.spriteMaterial = tempRes.m_mat;
						//创建图片精灵
						UIAtlas.Sprite logoTemp = new UIAtlas.Sprite();
						float image_Width = (float)(TextureData.width);
						float image_Height = (float)(TextureData.height);
						if (nImageType == ImageType.Null)
						{
								logoTemp.name = "Image";
								// With useTextureSize (the original flag from callers), the rect
								// keeps ImageRect's origin but takes the texture's size. For
								// example, ImageRect (0,0,119,120) on a 256x128 texture gives
								// (0,0,256,128).
								if (!useTextureSize)
								{
										logoTemp.outer.Set(ImageRect.x, ImageRect.y, ImageRect.width, ImageRect.height);
								}
								else
								{
										logoTemp.outer.Set(ImageRect.x, ImageRect.y, image_Width, image_Height);
								}
								tempRes.m_Atlas.spriteList.Add(logoTemp);
								if (clone == false)
								{
										m_resDic.Add(ImgName, tempRes);
								}
								else
								{
										// A clone of an already cached image gets a unique key
										// such as "a.png(Clone)0.7312", so it is stored alongside
										// the original instead of replacing it. That key is the
										// one returned.
										if (m_resDic.ContainsKey(ImgName))
										{
												ImgName = (ImgName + "(Clone)") + (UnityEngine.Random.value);
										}
										m_resDic.Add(ImgName, tempRes);
								}
								spriteName = ImgName;
						}
						else
						{
								//插入图片精灵名称的判定
								string tempStr = ImgName;
								// Non-Null types are keyed by name plus a suffix, e.g. Monster
								// "x.png" becomes "x.png_Monster"; Chapter adds no suffix.
								switch (nImageType)
								{
										case ImageType.Icon:
												tempStr += "_Icon";
												break;
										case ImageType.Monster:
												tempStr += "_Monster";
												break;
										case ImageType.Background:
												tempStr += "_Background";
												break;
								}
								logoTemp.name = tempStr;
								if (!useTextureSize)
								{
										logoTemp.outer.Set(ImageRect.x, ImageRect.y, ImageRect.width, ImageRect.height);
								}
								else
								{
										logoTemp.outer.Set(ImageRect.x, ImageRect.y, image_Width, image_Height);
								}
								tempRes.m_Atlas.spriteList.Add(logoTemp);
								// The entry is stored only when the key is new; an existing key
								// keeps its earlier entry.
								if (m_resDic.ContainsKey(tempStr) == false)
								{
										m_resDic.Add(tempStr, tempRes);
								}
								spriteName = tempStr;
						}

				} return spriteName;
		}

		//释放所有图集
		public void F_RemoveAllAtlas()
		{
				// Detaches every UISprite recorded for an entry before destroying its texture,
				// material, atlas and holder, so widgets stop pointing at destroyed assets. The
				// cache is emptied afterwards.
				foreach(var a in m_resDic)
				{
						foreach (var s in a.Value.nSpriteList)
						{
								if(s != null)
								s.atlas = null;
						}
						a.Value.nSpriteList.Clear();
						DestroyObject (a.Value.m_Img);
						DestroyObject (a.Value.m_mat);
						DestroyObject (a.Value.m_Atlas);
						DestroyObject (a.Value.m_ResObj);
				}
				m_resDic.Clear();
		}


		/// <summary>
		/// Removes every cached atlas whose holder name lacks "_bg", along with entries whose
		/// holder is already gone. Entries with "_bg" in the holder name are kept.
		/// </summary>
		public void F_RemoveAtlasForMonst()
		{
			// The dictionary cannot change while it is enumerated, so each pass handles one entry,
			// leaves the foreach, removes that key and starts over. The loop ends on a pass that
			// finds nothing.
			while (true)
			{
				bool isFind_NullAtlas = false;
				//用来判断该图集是否找到
				string nResDicKey = string.Empty;
				foreach (var a in m_resDic)
				{
					if (a.Value.m_ResObj == null)
					{
						nResDicKey = a.Key;
						isFind_NullAtlas = true;
					}
					if (a.Value.m_ResObj != null)
					{
						if (a.Value.m_ResObj.name.IndexOf("_bg") == -1)
						{
							foreach (var s in a.Value.nSpriteList)
							{
								if (s != null)      
									s.atlas = null;
							}
							a.Value.nSpriteList.Clear();
							DestroyObject(a.Value.m_Img);
							DestroyObject(a.Value.m_mat);
							DestroyObject(a.Value.m_Atlas);

							// DestroyImmediate makes the holder compare equal to null at once
							// instead of at the end of the frame.
							DestroyImmediate(a.Value.m_ResObj);

							nResDicKey = a.Key;
							isFind_NullAtlas = true;							

							break;
						}									
					}				
				}
				if (!isFind_NullAtlas)
				{
					break;
				}
				else
				{
					m_resDic.Remove(nResDicKey);
				}
			}
		}

		/// <summary>
		/// Destroys the entry's assets and drops its key; a key not in the cache is ignored.
		/// </summary>
		private void DelResByPathName(string pathName)
		{
				if (m_resDic.ContainsKey(pathName))
				{
						DestroyObject (m_resDic[pathName].m_Img);
						DestroyObject (m_resDic[pathName].m_mat);
						DestroyObject (m_resDic[pathName].m_Atlas);
						DestroyObject (m_resDic[pathName].m_ResObj);
						m_resDic.Remove(pathName);
				}
		}

		//删除资源
		public void F_RemoveCardAtlasForImageName(string nImageName, ImageType nImageType = ImageType.Background)
		{
				// Uses the same prefix mapping as F_ChangeCardAtlas, so the key matches what that
				// load stored. The default Background type gets no prefix.
				string name = GetPathByType(nImageName,nImageType);
				DelResByPathName(name);
		}

		/// <summary>
		/// Only Icon and Monster map to folders; every other type, including Null and Chapter,
		/// keeps the name as given.
		/// </summary>
		private string GetPathByType(string imgName,ImageType n_ImageType)
		{
				string CardPath = string.Empty;
			switch(n_ImageType)
				{
						case ImageType.Icon:
								CardPath = "HeadIco/"+imgName;
								break;
						case ImageType.Monster:
								CardPath = "BodyImg/"+imgName;
								break;
						default:
								CardPath = imgName;
								break;
				}
				return CardPath;
		}		
		/// <summary>
		/// 读取png的文件头,获取图片的绘制区域.
		/// </summary>
		/// <param name="imgPath">图片的绝对路径.</param>
		/// <param name="imgW">输出图片绘制区域的宽度.</param>
		/// <param name="imgH">输出图片绘制区域的高度.</param>
		private void GetPNGWH(string imgPath, out int imgW, out int imgH)
		{
				// Skips the first 16 characters, then reads two 4-character groups as width and
				// height. The character codes of each group are written in decimal one after
				// another behind "0x" and parsed as base 16. A missing file yields 0 for both
				// outputs.
				if (File.Exists(imgPath))
				{
						FileStream fs = new FileStream(imgPath, FileMode.Open, FileAccess.Read);
						BinaryReader br = new BinaryReader(fs);
						br.ReadChars(16);
						char[] pngW = br.ReadChars(4);
						char[] pngH = br.ReadChars(4);
						string stringValue = "0x";
						for (int i = 0; i < pngW.Length; i++)
						{
								int hex = (int)pngW[i];
								stringValue += hex.ToString();
						}
						imgW = System.Convert.ToInt32(stringValue, 16);
						stringValue = "0x";
						for (int i = 0; i < pngH.Length; i++)
						{
								int hex = (int)pngH[i];
								stringValue += hex.ToString();
						}
						imgH = System.Convert.ToInt32(stringValue, 16);

				}
				else
				{
						imgW = 0;
						imgH = 0;
				}
		}
	
}
