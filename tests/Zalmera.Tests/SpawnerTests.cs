/*
 * Tests ObjectSpawner, which on a tap or press instantiates its prefabs A and B in turn, either
 * into a target slot or into the pointer's hand. The Spawner helper builds the tapped object with
 * a collider, a sprite at order 4, a non-moving PickController and the spawner, and its setup
 * callback sets the count, the endless flag or respawning. Unity's Instantiate names each copy
 * with a (Clone) suffix, so the logs show which prefab came out.
 */
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
	public class SpawnerTests
	{
		static PickController Prefab(string name)
		{
			// The prefab props are built under an inactive holder, so the templates themselves
			// stay out of play.
			GameObject hold = new GameObject("hold");
			hold.SetActive(false);
			PickController pc = House.Prop(name, Vector2.zero, hold.transform);
			Host.MakePrefab(pc.gameObject);
			return pc;
		}

		static ObjectSpawner Spawner(Vector2 pos, Transform into, System.Action<ObjectSpawner> setup)
		{
			return House.Make("Spawner", pos, null, go =>
			{
				go.AddComponent<BoxCollider2D>();
				go.AddComponent<SpriteRenderer>().sortingOrder = 4;
				go.AddComponent<PickController>().disableMove = true;
				ObjectSpawner sp = go.AddComponent<ObjectSpawner>();
				sp.prefabToSpawn = new[] { Prefab("A"), Prefab("B") };
				sp.generateInThis = into;
				setup(sp);
			}).GetComponent<ObjectSpawner>();
		}

		/// <summary>Taps fill the slot with the prefabs in turn at the spawner's order; a finite stack runs out.</summary>
		[Fact]
		public void TapsSpawnPrefabsInTurnUntilTheStackRunsOut()
		{
			Container slot = null;
			House.Start(() =>
			{
				slot = House.Slot("Shelf", new Vector2(3, 0), TagName.WallTable, null, 5, s => s.AcceptMultipleObj = true);
				Spawner(new Vector2(-3, 0), slot.transform, s => s.nrOfSpawns = 2);
			});
			string log = "";
			Object.FindObjectOfType<ObjectSpawner>().OnObjSpawn += go => log += go.name + ";";
			for (int i = 0; i < 3; i++)
				House.Tap(new Vector2(-3, 0));
			// Three taps with nrOfSpawns set to 2 give only A and then B; the third tap spawns
			// nothing.
			Assert.Equal("A(Clone);B(Clone);", log);
			Assert.Equal(2, slot.transform.childCount);
			PickController b = slot.transform.GetChild(1).GetComponent<PickController>();
			Assert.Equal(Vector3.zero, b.transform.localPosition);
			// The spawned item takes order 4 from the spawner's own sprite, not the slot's 5, and
			// sits on layer S_PICK.
			Assert.Equal(4, b.MainSprite.sortingOrder);
			Assert.Equal("S_PICK", b.MainSprite.sortingLayerName);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>An endless spawner into a full single slot waits until the slot is emptied.</summary>
		[Fact]
		public void FullSingleSlotBlocksAnEndlessStack()
		{
			Container slot = null;
			House.Start(() =>
			{
				slot = House.Slot("Plate", new Vector2(3, 0), TagName.WallTable);
				Spawner(new Vector2(-3, 0), slot.transform, s => s.infiniteStack = true);
			});
			House.Tap(new Vector2(-3, 0));
			// The single plate is full after the first tap, so the second tap spawns nothing.
			House.Tap(new Vector2(-3, 0));
			Assert.Equal(1, slot.transform.childCount);
			House.Drag(new Vector2(3, 0), new Vector2(0, 2));
			Assert.Equal(0, slot.transform.childCount);
			House.Tap(new Vector2(-3, 0));
			// The refused tap used no turn, so the item that comes after A is B.
			Assert.Equal("B(Clone)", slot.transform.GetChild(0).name);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>With generateInHand a press hands the new item to the pointer, and it drops into a slot.</summary>
		[Fact]
		public void PressSpawnsIntoTheHandAndDrags()
		{
			Container slot = null;
			ObjectSpawner sp = null;
			House.Start(() =>
			{
				slot = House.Slot("Plate", new Vector2(3, 0), TagName.WallTable);
				sp = Spawner(new Vector2(-3, 0), null, s => { s.generateInHand = true; s.infiniteStack = true; });
			});
			GameObject spawned = null;
			sp.OnObjSpawn += go => spawned = go;
			Host.SetPointerWorld(new Vector2(-3, 0), true);
			Host.Step();
			// One frame after the press, the new item is InputManager's TopMost and has no parent,
			// so the same held pointer drags it.
			Assert.Equal(spawned.GetComponent<PickController>(), InputManager.Instance.TopMost);
			Assert.Null(spawned.transform.parent);
			House.Drag(new Vector2(-3, 0), new Vector2(3, 0));
			Assert.Equal(slot.transform, spawned.transform.parent);
			Assert.Equal(0, sp.transform.childCount);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>An item placed at start, and each refill after it, comes back respawnTimer after SelfDestroy, once the slot is free.</summary>
		[Fact]
		public void RespawnsAfterSelfDestroyOnceTheSlotIsFree()
		{
			Container slot = null;
			PickController first = null;
			House.Start(() =>
			{
				slot = House.Slot("Plate", new Vector2(3, 0), TagName.WallTable, null, 5, s => s.AcceptMultipleObj = true);
				first = House.Prop("Cake", new Vector2(3, 0), slot.transform);
				House.Prop("Cup", new Vector2(0, -3));
				Spawner(new Vector2(-3, 0), slot.transform, s => { s.spawnWhenDistoryed = true; s.respawnTimer = 1; s.nrOfSpawns = 2; });
			});
			first.SelfDestroy();
			// The Cake is destroyed and the Cup fills the slot. One second later the slot still
			// holds only the Cup, so the respawn waits for the slot to empty even though it
			// accepts several items.
			House.Drag(new Vector2(0, -3), new Vector2(3, 0));
			Host.Run(1);
			Assert.Equal("Cup", slot.transform.GetChild(0).name);
			Assert.Equal(1, slot.transform.childCount);
			House.Drag(new Vector2(3, 0), new Vector2(0, 2));
			// Once the Cup is dragged out, the slot is still empty 0.7 s later and holds A(Clone)
			// by 0.9 s.
			Host.Run(0.7f);
			Assert.Equal(0, slot.transform.childCount);
			Host.Run(0.2f);
			PickController second = slot.transform.GetChild(0).GetComponent<PickController>();
			Assert.Equal("A(Clone)", second.name);
			second.SelfDestroy();
			// Destroying A(Clone) brings B(Clone) within 1.1 s, the second of the two allowed
			// spawns.
			Host.Run(1.1f);
			Assert.Equal("B(Clone)", slot.transform.GetChild(0).name);
			Assert.Empty(Host.Exceptions);
		}
	}
}
