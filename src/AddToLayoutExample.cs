/*
 * Rebuilds the games menu from cross-promo icons whenever ParseController reports a download. It
 * also asks for a fresh download when the main scene loads, at most once every 30 seconds. Start
 * subscribes both handlers and OnDestroy removes them, checking ParseController for null first.
 * Each rebuild empties the layout's item list and destroys the container's children before it
 * instantiates one prefab per icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera {
	public class AddToLayoutExample : MonoBehaviour {
		public GameObject prefab;
		public Transform itemsContainer;
		/// <summary>
		/// Time.time before which another reload is refused; it starts at 0, so the first
		/// main-scene load passes once any game time has elapsed.
		/// </summary>
		private float crosspromoDownloadedTime;


		void Start()
		{
			Singleton<ParseController>.instance.OnDownloadedIcons += HandleDownloadedIcons;
			EventsManager.Instance.OnLoadScene += HandleLoadScene;
		}



		void OnDestroy()
		{
			if (Singleton<ParseController>.instance != null)
				Singleton<ParseController>.instance.OnDownloadedIcons -= HandleDownloadedIcons;
			EventsManager.Instance.OnLoadScene -= HandleLoadScene;
		}


		void HandleDownloadedIcons(List<Sprite> icons,List<games_id> gameIDs)
		{
			// If either list is empty, the existing layout and its items stay untouched.
			if (icons.Count == 0 || gameIDs.Count == 0)
			{
				print ("#### AddToLayoutExample: 0 icons || 0 IDs");
				return;
			}
			MenuLayout layout = MenuCanvas.Instance.GetLayout(MenuLayout.LayoutType.GamesLayout);
			layout.layoutItems.Clear();
			if (itemsContainer.childCount > 0)
			{
				foreach (Transform child in itemsContainer )
					Destroy(child.gameObject);
			}
			// The arguments only decide the early return above; each item's sprite and ID come
			// from ParseController's own Icons and gamesIds at the same index.
			for (int i = 0; i < Singleton<ParseController>.instance.Icons.Count; i++)
			{
				GameObject childObject = Instantiate(prefab);
				childObject.GetComponent<Image>().sprite = Singleton<ParseController>.instance.Icons[i];
				// A null ID still produces an item, only without a GameID on its cross-promo
				// button.
				if (Singleton<ParseController>.instance.gamesIds[i] !=  null)
					childObject.GetComponent<UIButtonIconCrossPromo>().GameID = Singleton<ParseController>.instance.gamesIds[i];
				else
					Debug.Log("#### PARSE: Game id index -"+i+"- is NULL");
				layout.AddPrefabDirectly(childObject, true);
			}
		}

		private void HandleLoadScene(Scene.Type type)
		{
			if (crosspromoDownloadedTime < Time.time)
			{
				if (type == Scene.Type.Main)
				{
				if (Singleton<ParseController>.instance != null)
				{
					Singleton<ParseController>.instance.ClearForReload();
					Singleton<ParseController>.instance.GetCrossMarketingObjects();
					// Opens a 30-second window in which Main loads do nothing; for example, a
					// reload at 12 s blocks further reloads until 42 s.
					crosspromoDownloadedTime = Time.time +30;
				}
				}
			}
		}
	}
}
