/*
 * Clicking the spawner's own PickController instantiates a prefab under generateInThis, which
 * Start defaults to the spawner. The new object is placed at the local origin there, or attached
 * to the pointer as the item being dragged. nrOfSpawns limits the count unless infiniteStack is
 * set, and the prefab index cycles in order or is picked at random. With spawnWhenDistoryed, the
 * spawned object's OnSelfDestroy starts a respawn after respawnTimer that waits until the anchor
 * is empty.
 */
using UnityEngine;
using System;

namespace Zalmera
{
	[RequireComponent(typeof(PickController))]
	public class ObjectSpawner : MonoBehaviour
	{		       
		public PickController[] prefabToSpawn;
		public bool random;
		public bool infiniteStack;
		public bool spawnWhenDistoryed;
		public bool generateInHand;
		public bool spawnOnlyIfEmpty;
		public float respawnTimer;
		public int nrOfSpawns;
		public Transform generateInThis;
		private PickController pc;
		private Container c;
		private int objectIndexToGenerated;
		private GameObject spawnedObj;

        public System.Action<GameObject> OnObjSpawn;
		void Start ()
		{
            GameManager.Instance.allObjectSpawners.Add(this);
			objectIndexToGenerated = 0;
			pc = GetComponent<PickController> ();
			pc.OnMouseDown += HandleMouseDown;
			if (generateInThis == null)
				generateInThis = transform;
			c = generateInThis.GetComponent<Container> ();
			if (generateInThis.childCount > 0 && spawnWhenDistoryed == true && generateInThis.GetChild (0).GetComponent<PickController> () != null) {
				spawnedObj = generateInThis.GetChild (0).gameObject;
				spawnedObj.GetComponent<PickController> ().OnSelfDestroy += HandleOnSelfDestroy;
			}
		}

		void HandleMouseDown ()
		{     
			// && binds tighter than ||. The handler returns when spawns are used up without
			// infiniteStack, or when the target Container is occupied, refuses multiple items and
			// the item is not generated in hand.
			if (nrOfSpawns == 0 && infiniteStack == false || (c != null && (c.AcceptMultipleObj == false && c.IsEmpty == false && generateInHand == false)))
				return;
			if (spawnOnlyIfEmpty == true && generateInThis.childCount > 0)
				return;

			if (generateInHand == true) {
				AttacheToMouse ();               
			} else {
				GeneratePrefab ();
			}

			if (infiniteStack == false)
				nrOfSpawns--;
            
			// With three prefabs the order is 0, 1, 2, 0; in random mode GeneratePrefab overwrites
			// the index.
			objectIndexToGenerated++;
			if (objectIndexToGenerated == prefabToSpawn.Length)
				objectIndexToGenerated = 0;
            
            
            if (OnObjSpawn != null)
                OnObjSpawn(spawnedObj);
            
		}
        
		void HandleOnSelfDestroy ()
		{
			Invoke ("RetrySpawn", respawnTimer);
		}

		/// <summary>
		/// Keeps rescheduling while the anchor has a child. Otherwise it goes through
		/// HandleMouseDown, so respawns obey the same limits and use up nrOfSpawns.
		/// </summary>
		void RetrySpawn ()
		{
			if (generateInThis.childCount > 0)
				HandleOnSelfDestroy ();
			else                    
				HandleMouseDown ();
		}

		void AttacheToMouse ()
		{
			GeneratePrefab ();
			spawnedObj.transform.position = new Vector3 (InputManager.Instance.GetMousePosition.x, InputManager.Instance.GetMousePosition.y,0);
			// Making the new object the top-most pick and calling MouseDown starts its drag as if
			// it had been clicked.
			InputManager.Instance.TopMost = spawnedObj.GetComponent<PickController> ();
			spawnedObj.GetComponent<PickController> ().MouseDown ();
		}


		public void GeneratePrefab ()
		{
			if (random == true)
				objectIndexToGenerated = UnityEngine.Random.Range (0, prefabToSpawn.Length);
            spawnedObj = Instantiate (prefabToSpawn [objectIndexToGenerated].gameObject);
            spawnedObj.GetComponent<PickController>().SetSortingOrderTo(transform.GetComponent<SpriteRenderer>().sortingOrder,"S_PICK");
            //sets object spawned in set anchor if exist, otherwise spawns it in the same pos (usable for example with features when you need all moved
			//items to stay at the self location from where item was picked up
			if (generateInThis != null) { 
				spawnedObj.transform.SetParent (generateInThis);
                
			}
			else
				spawnedObj.transform.SetParent (transform);
            
			spawnedObj.transform.localPosition = Vector3.zero;
			if (spawnWhenDistoryed == true) {				
				spawnedObj.GetComponent<PickController> ().OnSelfDestroy += HandleOnSelfDestroy;
			}
		}
	}	
}
