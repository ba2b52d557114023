/*
 * Tests cover three parts of the world layer: the object controller factory, binding objects to
 * grid cells, and the stack of gesture contexts. Each test starts and ends with Engine.Reset, so
 * no engine state carries over between tests. loadDictionary parses a small dictionary with one
 * building and one decor, which the factory and binding tests need before they create controllers.
 */
using System;
using System.Collections.Generic;
using Controllers;
using Grid;
using Models;
using proto.model;
using proto.tuples;
using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;
using Xunit;
using PDict = proto.game.family_0005.packet_0005_02.PDict;

namespace Game.Tests
{
	public class WorldTests : IDisposable
	{
		/// <summary>
		/// Counts Tapped events from the gesture held in Tap. The tap test compares Taps across two
		/// contexts to see which one received a tap, so Tap is assigned before either context is
		/// pushed.
		/// </summary>
		private class TapCountingContext : GesturesContext
		{
			public TapGesture Tap;
			public int Taps;

			protected override void subscribe()
			{
				Tap.Tapped += tapped;
			}

			protected override void unsubscribe()
			{
				Tap.Tapped -= tapped;
			}

			private void tapped(object sender, EventArgs e)
			{
				Taps++;
			}
		}

		/// <summary>
		/// xUnit builds a new instance for each test and disposes it afterwards, so the resets here
		/// and in Dispose surround every test.
		/// </summary>
		public WorldTests()
		{
			Engine.Reset();
		}

		public void Dispose()
		{
			Engine.Reset();
		}

		private static List<T> list<T>(params T[] items)
		{
			return new List<T>(items);
		}

		private static void loadDictionary()
		{
			var coins = PCost.Create(0, 100);
			// The storage building and the bench below are the only object kinds the parsed
			// dictionary defines, so any other id is unknown to the factory.
			var storage = PBuildingInfo.Create("bl_storage", 2, 2, 0, list<i_i>(), list(coins), list<PCost>(), list<PCost>(), true, 1, list<PRequirements>(), false, false, "", null);
			var bench = PDecorInfo.Create("dc_bench", 1, 1, coins, true, 1, "pack", coins, list<PRequirements>());
			var levels = list(PPromotionInfo.Create(1, 0, list<PCost>()), PPromotionInfo.Create(2, 20, list<PCost>()));
			var references = PReferencesInfo.Create(10, 60, 30, list<double>(), list<double>(), list<double>(), 5, 3, 3, list<PGift>(), 5, 5, coins);
			// The parser object is thrown away after parseDirectory, so the tests rely on what
			// that call leaves behind, not on a return value.
			new PrinceProtoPDictParser(PDict.Create(list(storage), list<PAnimalInfo>(), list<PPlantInfo>(), list<PRareItemsInfo>(), list<PSeedbedInfo>(),
				list<PCraftInfo>(), list<PFruitInfo>(), list<PExpansionInfo>(), levels, list<PInactiveExpansion>(), new Dictionary<string, PQuestInfo>(),
				list<PBuildingUpgradeInfo>(), references, list<PCollectionInfo>(), list<PGarbageInfo>(), list<PQuestOwnerDict>(), list(bench),
				list<PMoneyPriceInfo>(), list<PMoneyPriceInfo>(), list<PMoneyPriceInfo>(), list<string>(), list<PFertilizerInfo>(), list<PNewsInfo>())).parseDirectory();
		}

		private static T create<T>(string name) where T : Component
		{
			return new GameObject(name).AddComponent<T>();
		}

		[Fact]
		public void FactoryPicksTheControllerByKindThenByPrefixAndRefusesAnUnknownKind()
		{
			loadDictionary();
			var factory = new ObjectControllersFactory();

			Assert.IsType<StorageController>(factory.create("bl_storage"));
			Assert.IsType<DecorController>(factory.create("dc_bench"));
			// "zz_rock" has no entry in the loaded dictionary, so the factory throws instead of
			// returning a controller.
			Assert.Throws<ObjectControllersFactoryException>(() => factory.create("zz_rock"));
		}

		[Fact]
		public void BoundObjectTakesItsCellsUntilItIsUnbound()
		{
			loadDictionary();
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			var gridObject = new GameObject("Grid");
			// The grid is switched off while its mesh is assigned and then switched back on, so
			// its activation code runs with the mesh already set.
			gridObject.SetActive(false);
			var mesh = new Mesh();
			var vertices = new Vector3[100];
			// Lays the 100 vertices out as a 10 by 10 lattice, for example i = 34 gives (4, 0, 3).
			for (int i = 0; i < vertices.Length; i++)
				vertices[i] = new Vector3(i % 10, 0, i / 10);
			mesh.vertices = vertices;
			mesh.normals = new Vector3[100];
			gridObject.AddComponent<MeshBasedGrid>().Mesh = mesh;
			gridObject.SetActive(true);
			var location = create<FakeLocationController>("Location");
			location.Index = 1;
			var world = create<WorldController>("World");
			// Runs one engine frame so the new components start up before the factory and world
			// are used.
			Engine.Frame(0.02f);
			var factory = new ObjectControllersFactory();
			var bench = factory.create("dc_bench");
			var otherBench = factory.create("dc_bench");
			// Both benches get the same position, so the second one overlaps the cells the first
			// one takes.
			bench.Model.Position = new Position(3, 4, 1);
			otherBench.Model.Position = new Position(3, 4, 1);

			world.bindObjectToPosition(bench);

			Assert.False(world.objectCouldBeBoundToItsPosition(otherBench));
			Assert.Throws<LocationControllerException>(() => world.bindObjectToPosition(otherBench));
			Assert.True(world.isObjectBoundToItsPosition(bench));

			world.unbindObjectFromPosition(bench);

			Assert.True(world.objectCouldBeBoundToItsPosition(otherBench));
		}

		[Fact]
		public void PushedContextDeepensTheTopOneAndPoppingBringsItBack()
		{
			var manager = create<GesturesContextManager>("Gestures Contexts");
			var planetView = create<GesturesContext>("Planet View");
			var focus = create<GesturesContext>("Focus");

			manager.pushContext(planetView);
			manager.pushContext(focus);

			Assert.Same(focus, manager.peekContext());
			// Pushing a context deactivates the GameObject of the one below it, and popping
			// reactivates it.
			Assert.False(planetView.gameObject.activeSelf);

			manager.popContext();

			Assert.Same(planetView, manager.peekContext());
			Assert.True(planetView.gameObject.activeSelf);
			Assert.False(focus.gameObject.activeSelf);
		}

		[Fact]
		public void TapReachesOnlyTheContextOnTop()
		{
			var gestures = new GameObject("Gestures");
			gestures.AddComponent<FullscreenLayer>();
			var tap = gestures.AddComponent<TapGesture>();
			gestures.AddComponent<GesturesBankController>();
			var manager = create<GesturesContextManager>("Gestures Contexts");
			var planetView = create<TapCountingContext>("Planet View");
			var focus = create<TapCountingContext>("Focus");
			// Both contexts share one gesture, so only the subscription decides which counter goes
			// up.
			planetView.Tap = focus.Tap = tap;

			manager.pushContext(planetView);
			manager.pushContext(focus);
			// Simulates a tap at screen point (100, 200). Only the top context, focus, counts it.
			TapGesture.tap(new Vector2(100, 200));

			Assert.Equal(0, planetView.Taps);
			Assert.Equal(1, focus.Taps);

			manager.popContext();
			TapGesture.tap(new Vector2(100, 200));

			// After the pop, the next tap reaches planetView, and focus stays at 1.
			Assert.Equal(1, planetView.Taps);
			Assert.Equal(1, focus.Taps);
		}
	}
}
