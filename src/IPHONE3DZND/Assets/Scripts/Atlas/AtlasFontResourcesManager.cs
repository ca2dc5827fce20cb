/*
 * Builds name-keyed lookups of the UIFont and UIAtlas assets assigned in the inspector and exposes
 * them through a static instance. Awake publishes the instance for getInstance, and Start then
 * fills both dictionaries. Callers that read the caches before Start get null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AtlasFontResourcesManager :DataStorageMonoBehaviour
{

    public Dictionary<string , UIFont> FontCache{
        get{
            return fontCache;
        }
        set{
            if(fontCache!=value){
                fontCache=value;
            }
        }
    }

    private Dictionary<string, UIFont> fontCache;
    public UIFont[] fontResources;
	
	public Dictionary<string , UIAtlas> AtlasCache{
		get{
			return atlasCache;
		}
		set{
			if(atlasCache!=value){
				atlasCache=value;
			}
		}
	}
	
	private Dictionary<string, UIAtlas> atlasCache;
	
	public UIAtlas[] atlasResources;
	
	
	
	
	private static AtlasFontResourcesManager instance;
	
	public static AtlasFontResourcesManager getInstance(){
		return instance;
	}
	
	
	// Use this for initialization
	void Awake () {
		// Each instance that wakes replaces the static reference, so the last one wins.
		instance=this;
	}
	
	// Use this for initialization
	void Start () 
	{
		fontCache=new Dictionary<string, UIFont>();
		if(fontResources!=null){
			for (int i = 0; i < fontResources.Length; i++) {
				// Keys are asset names, so two assets with the same name make Add throw and stop
				// the rest of Start.
				fontCache.Add(fontResources[i].name,fontResources[i]);
			}
		}
		
		atlasCache=new Dictionary<string, UIAtlas>();
		if(atlasResources!=null){
			for (int j = 0; j < atlasResources.Length; j++) {
                atlasCache.Add(atlasResources[j].name,atlasResources[j]);
			}
		}
	}
	
}
