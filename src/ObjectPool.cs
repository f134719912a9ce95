using UnityEngine;
using System.Collections.Generic;

//keeps the objects that are spawned again and again (current icons, level buttons) for reuse
public class ObjectPool : MonoBehaviour {
	//the pool of the scene, set when it awakes
	public static ObjectPool instance;
	//the prefabs this pool serves, by their names
	public GameObject[] objectPrefabs;
	//the pooled objects of each type
	private Dictionary<string, List<GameObject>> pooledObjects = new Dictionary<string, List<GameObject>>();

	//awake
	void Awake(){
		instance = this;
	}

	//returns an active object of the prefab of that name, a pooled one when there is one
	public GameObject GetObjectForType(string objectType, bool onlyPooled){
		//reuse a pooled object first
		List<GameObject> pooled;
		if(pooledObjects.TryGetValue(objectType, out pooled) && pooled.Count > 0){
			GameObject obj = pooled[pooled.Count - 1];
			pooled.RemoveAt(pooled.Count - 1);
			obj.SetActive(true);
			return obj;
		}
		//when only pooled objects are wanted, there is none
		if(onlyPooled){
			return null;
		}
		//make a new one of the prefab of that name
		foreach(GameObject prefab in objectPrefabs){
			if(prefab.name.Equals(objectType)){
				GameObject obj = (GameObject)Instantiate(prefab);
				//named by its type, so it can be pooled again
				obj.name = objectType;
				return obj;
			}
		}
		return null;
	}

	//takes an object back, inactive, for reuse by its type
	public void PoolObject(GameObject obj){
		obj.SetActive(false);
		if(!pooledObjects.ContainsKey(obj.name)){
			pooledObjects[obj.name] = new List<GameObject>();
		}
		pooledObjects[obj.name].Add(obj);
	}
}
