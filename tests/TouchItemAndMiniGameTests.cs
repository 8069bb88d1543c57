/*
 * Exercises camera and touch, field of view, the asset bar, item use and many mini-game components
 * inside a running first level. Play starts the game, presses Play and replaces the hint steps
 * with empty events, so Done reports by index which steps each component marks. Objects are built
 * at z 8 with Go, O and Add. Input is faked through Input and Engine.Frame: Mouse maps a world
 * point to a screen point with the game camera before running one frame. Handlers are called
 * directly, and trigger and collision messages are delivered with Engine.Send.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using S = SoundsController.SOUND_IDS;

/// <summary>Camera and touch, items, mini-games. A mini-game's objects are built under the running
/// level as its prefab holds them, then driven through the methods their objects' events call.</summary>
public class TouchItemAndMiniGameTests
{
	static Camera Cam => Scenes.Game.camera.GetComponent<Camera>();
	static Transform L => Level.instance.transform;
	static bool[] Done => HintWithAssets.instance.stepsDone;
	static bool On(S id) => Scenes.Game.sounds.GameSounds[(int)id].Clip.isPlaying;
	static void Near(Vector3 a, Vector3 b) => Assert.True(a == b, a + " != " + b);
	/// <summary>
	/// Parents under the running level unless p is given. Go places objects at z 8, the depth Mouse
	/// uses by default, so a tap at (x, 0) lands on an object at (x, 0).
	/// </summary>
	static GameObject O(string n, Transform p = null, bool active = true) => Scenes.Obj(n, p ?? L, active);
	static GameObject Go(string n, float x = 0, float y = 0, Transform p = null, params Type[] c)
	{
		GameObject go = O(n, p);
		go.transform.position = new Vector3(x, y, 8);
		foreach (Type t in c) go.AddComponent(t);
		return go;
	}
	static T Add<T>(string n, float x = 0, float y = 0, Transform p = null) where T : Component => Go(n, x, y, p).AddComponent<T>();

	/// <summary>A fresh install, Play pressed: the first level runs, its hints with n steps.</summary>
	static GameScene Play(int steps = 3)
	{
		GameScene g = Host.StartGame();
		g.startScreen.transform.Find("Play").GetComponent<Button>().onClick.Invoke();
		Engine.RunSeconds(0.5f);
		// The level's own hints are replaced with n empty events and a fresh bool array. The array
		// length bounds the indices a test may read, which is why step 39 needs Play(40).
		HintWithAssets.instance.steps = Enumerable.Range(0, steps).Select(_ => new UnityEvent()).ToArray();
		HintWithAssets.instance.stepsDone = new bool[steps];
		return g;
	}
	static void Mouse(float x, float y = 0, bool? down = null, float z = 8)
	{
		// mousePosition gets z 0. A null down leaves the button as it is, so a call in the middle
		// of a drag moves without releasing; each call runs exactly one frame.
		Vector3 p = Cam.WorldToScreenPoint(new Vector3(x, y, z));
		Input.mousePosition = new Vector3(p.x, p.y, 0);
		if (down.HasValue) Input.SetMouseButton(0, down.Value);
		Engine.Frame();
	}
	/// <summary>
	/// Presses at x and releases at x2, both on y 0, over two frames.
	/// </summary>
	static void Tap(float x, float x2, float z = 8) { Mouse(x, 0, true, z); Mouse(x2, 0, false, z); }
	static int[] Clicks(string n, float x, out ObjectClickEvents e)
	{
		e = Go(n, x, 0, null, typeof(BoxCollider)).AddComponent<ObjectClickEvents>();
		// The counts go into c[0] for presses, c[1] for releases and c[2] for clicks.
		var c = new int[3];
		e.onPressedEvent.AddListener(() => c[0]++);
		e.onRelesedEvent.AddListener(() => c[1]++);
		e.onClick.AddListener(() => c[2]++);
		return c;
	}
	static void Scroll(float y, float seconds)
	{
		// Sets the scroll delta before each of seconds × 60 frames; for example, 2 seconds gives
		// 120 frames.
		for (int i = 0; i < seconds * 60; i++) { Input.mouseScrollDelta = new Vector2(0, y); Engine.Frame(); }
	}

	/// <summary>An asset bar as a level holds it: under a Canvas, one slot per asset (Image; child 0 the
	/// item, child 1 its highlight), and each asset's object in the scene.</summary>
	static AssetBar Bar(params string[] items)
	{
		Transform bar = Go("AssetBar", 0, 0, Go("canvas", 0, 0, null, typeof(Canvas)).transform, typeof(VerticalLayoutGroup)).transform;
		AssetBar ab = bar.gameObject.AddComponent<AssetBar>();
		ab.assets = items.Select(n =>
		{
			Image slot = Add<Image>("slot", 0, 0, bar);
			// Each slot starts hidden, with its Image disabled and its item inactive, and unlit,
			// with a clear highlight: the state that Shown and Lit test against.
			slot.enabled = false;
			Go(n, 0, 0, slot.transform, typeof(AssetBarItem), typeof(UIObjectClickEvents)).SetActive(false);
			Add<Image>("highlight", 0, 0, slot.transform).color = Color.clear;
			return slot.gameObject;
		}).ToArray();
		// Each asset gets an active scene object carrying AssetToAssetbar. The trailing frame runs
		// the new components' start-up before the bar is returned.
		ab.assetsOnScene = items.Select(n => Go("scene " + n, 0, 0, null, typeof(AssetToAssetbar))).ToArray();
		Engine.Frame();
		return ab;
	}
	static AssetBarItem Item(int i) => AssetBar.instance.assets[i].transform.GetChild(0).GetComponent<AssetBarItem>();
	static float Lit(int i) => AssetBar.instance.assets[i].transform.GetChild(1).GetComponent<Image>().color.a;
	static bool Shown(int i) => AssetBar.instance.assets[i].GetComponent<Image>().enabled && Item(i).gameObject.activeSelf;
	/// <summary>
	/// Slot reads by sibling position, while Item, Lit and Shown read by asset index, so tests
	/// compare the two to see where an asset was placed.
	/// </summary>
	static Transform Slot(int i) => AssetBar.instance.transform.GetChild(i);

	// ---- 1. TouchController ----
	[Fact]
	public void TouchPressReleaseAndClickGoThroughTheRaycast()
	{
		Play();
		int[] ca = Clicks("a", 0, out ObjectClickEvents a), cb = Clicks("b", 5, out ObjectClickEvents b);
		// The first tap presses and releases over a, giving one of each count. The second presses
		// on a and releases over b: a counts another press and release but no click, and b gets
		// nothing.
		Tap(0, 0);
		Tap(0, 5);
		Assert.Equal(new[] { 2, 2, 1, 0, 0, 0 }, ca.Concat(cb));
		// At z 40, a receives nothing from a tap at its own position.
		a.transform.position = new Vector3(0, 0, 40);
		Tap(0, 0, 40);
		a.transform.position = new Vector3(0, 0, 8);
		b.transform.position = new Vector3(0, 0, 9);
		// With a's collider off, b behind it at z 9 takes the full press, release and click. With
		// interactable off, the last tap reaches neither object.
		a.GetComponent<BoxCollider>().enabled = false;
		Tap(0, 0);
		a.GetComponent<BoxCollider>().enabled = true;
		TouchController.instance.SetInteractable(false);
		Tap(0, 0);
		Assert.Equal(new[] { 2, 2, 1, 1, 1, 1 }, ca.Concat(cb));
	}

	[Fact]
	public void ScrollZoomsBetween0And4AndZoomOutGlidesBack()
	{
		Transform cam = Play().camera.transform;
		Input.mousePosition = new Vector3(540, 960, 0);
		// While a mini-game of the background is open (its Animator's "Front"), scrolling does nothing.
		BackgroundController bc = Add<BackgroundController>("background");
		bc.miniGames = new[] { Add<Animator>("miniGame").gameObject };
		bc.miniGames[0].GetComponent<Animator>().SetBool("Front", true);
		MiniGameContrloller mc = Add<MiniGameContrloller>("window");
		Engine.Frame();
		Scroll(1, 0.2f);
		// With the mini-game's "Front" set, 0.2 seconds of scrolling leaves z at 0 and records
		// that mini-game in bc.opened.
		Assert.True(cam.position.z == 0 && bc.opened == bc.miniGames[0]);
		// After Close, 2 seconds of scrolling up reaches 3.9–4, and 0.3 seconds down brings z back
		// to 2.4–2.6.
		mc.Close();
		Scroll(1, 2f);
		Assert.InRange(cam.position.z, 3.9f, 4f);
		Scroll(-1, 0.3f);
		Assert.InRange(cam.position.z, 2.4f, 2.6f);
		Scroll(1, 1f);
		TouchController tc = TouchController.instance;
		// The call made while locked has no visible effect. After unlocking, z is still above 3.9
		// with zoom enabled 0.45 seconds into the 0.5-second call, and 0.5 seconds later the
		// camera is at the origin with zoom off.
		tc.Lock(true);
		tc.ZoomOutAndDisableZoom(0.2f);
		Engine.RunSeconds(0.5f);
		tc.Lock(false);
		tc.ZoomOutAndDisableZoom(0.5f);
		Engine.RunSeconds(0.45f);
		Assert.True(cam.position.z > 3.9f && TouchController.zoomEnabled);
		Engine.RunSeconds(0.5f);
		Near(Vector3.zero, cam.position);
		Assert.False(TouchController.zoomEnabled);
	}

	[Fact]
	public void DragOnTheBackgroundPansInsideTheFirstView()
	{
		Transform cam = Play().camera.transform;
		Clicks("background", 0, out ObjectClickEvents bg);
		bg.GetComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		// The 100 × 100 collider lets every drag point hit the background, and its onDrag calls
		// MoveCamera.
		bg.onDrag.AddPersistentListener((UnityAction)TouchController.instance.MoveCamera);
		// left is the world x of the unzoomed view's left edge at depth 8.
		float left = Cam.ViewportToWorldPoint(new Vector3(0, 0, 8)).x;
		Level.instance.SetZoom(true);
		Input.mousePosition = new Vector3(540, 960, 0);
		Scroll(1, 1f);
		float z = cam.position.z;
		Input.mousePosition = new Vector3(500, 900, 0);
		Input.SetMouseButton(0, true);
		// Holding the button, the mouse moves right in 100-pixel steps, one frame each. At 700 the
		// drag holds still for five frames; the camera must stay where it is, with x between -2
		// and -0.5.
		for (int x = 600; x < 2000; x += 100)
		{
			Engine.Frame();
			if (x == 700)
			{
				// A drag held still keeps the camera where the drag put it.
				Vector3 held = cam.position;
				Engine.RunFrames(5);
				Near(held, cam.position);
				Assert.InRange(cam.position.x, -2f, -0.5f);
			}
			Input.mousePosition = new Vector3(x, 900, 0);
		}
		// After the drag, the left edge at the camera's depth, 8 - z, equals the unzoomed edge, so
		// the pan stopped at the first view's bound, and z is unchanged.
		Assert.Equal(left, Cam.ViewportToWorldPoint(new Vector3(0, 0, 8 - z)).x, 3);
		Assert.Equal(z, cam.position.z);
	}

	// ---- 2. Field of view and aspect ----
	[Theory]
	[InlineData(1080, 1920, 142.06f, SetCameraFieldOfView.AspecRatio._9_16, 0.00711f)]
	[InlineData(1920, 1080, 49.747f, SetCameraFieldOfView.AspecRatio._3_4, 0.00225f)]
	public void FieldOfViewAndAspectFollowTheScreen(int w, int h, float fov, SetCameraFieldOfView.AspecRatio bucket, float speed)
	{
		try
		{
			// Screen size is global; the finally block restores 1080 × 1920 so later tests start
			// in portrait.
			Screen.width = w; Screen.height = h;
			GameScene g = Host.StartGame();
			Camera touch = g.touchCamera.GetComponent<Camera>();
			// 1080 × 1920 gives 142.06 in the _9_16 bucket with zoom speed 0.00711. 1920 × 1080
			// gives 49.747 in _3_4 with speed 0.00225. The touch camera starts with the same
			// value.
			Assert.True(Math.Abs(Cam.fieldOfView - fov) < 0.01f && touch.fieldOfView == Cam.fieldOfView && g.levelController.enabled);
			Assert.Equal(bucket, SetCameraFieldOfView.myAspectRatio);
			Assert.Equal(speed, TouchController.perspectiveZoomSpeed, 5);
			// After the screen turns and a frame runs, the game camera follows 75.960175 × w/h +
			// 7.0198717 with w/h of the old size. For example, 75.960175 × 0.5625 + 7.0198717 ≈
			// 49.748. The touch camera keeps its start value.
			Screen.width = h; Screen.height = w;
			Engine.Frame();
			Assert.Equal(75.960175f * w / h + 7.0198717f, Cam.fieldOfView, 2);
			Assert.True(TouchController.StartFieldOfView == Cam.fieldOfView && Math.Abs(touch.fieldOfView - fov) < 0.01f);
		}
		finally { Screen.width = 1080; Screen.height = 1920; }
	}

	[Theory]
	[InlineData(2560, 1080, 0.125f, 0.75f)]
	[InlineData(1920, 1080, 0f, 1f)]
	public void AscpectTestPillarboxesWindowsWiderThan16To9(int w, int h, float x, float width)
	{
		try
		{
			Screen.width = w; Screen.height = h;
			Host.StartGame();
			// At 2560 × 1080, a 16:9 view is 1920 wide, so the width is 1920/2560 = 0.75 and x is
			// (1 - 0.75)/2 = 0.125. At 1920 × 1080 the view fills the screen.
			Assert.True(Math.Abs(Cam.rect.x - x) < 0.001f && Math.Abs(Cam.rect.width - width) < 0.001f);
		}
		finally { Screen.width = 1080; Screen.height = 1920; }
	}

	[Fact]
	public void LoadingFormGplaySetsItsCameraFieldOfView()
	{
		Scenes.Boot(Host.NewDataPath());
		SceneManager.Load(Scenes.LoadingScene);
		// The loading scene is built alone from a fresh boot, and its camera gets the same 142.06
		// that the game camera gets at 1080 × 1920.
		Assert.Equal(142.06f, GameObject.Find("LoadingCameraGplay").GetComponent<Camera>().fieldOfView, 0.01f);
	}

	// ---- 3. AssetBar ----
	[Fact]
	public void AssetBarPutsAssetsInTheFirstFreeSlot()
	{
		Play();
		AssetBar ab = Bar("a0", "a1", "a2");
		// Activating asset 2 puts it in slot 0, shows it and deactivates its scene object.
		// Activating asset 1 while item 0 is selected clears the selection and unlights item 0,
		// but leaves asset 1's scene object active.
		ab.AcitvateAsset(2);
		Assert.True(Slot(0) == ab.assets[2].transform && Shown(2) && !ab.assetsOnScene[2].activeSelf);
		ab.AcitvateAsset(0);
		Item(0).Select();
		Assert.True(AssetBar.selected == Item(0).gameObject && Lit(0) == 1);
		ab.AcitvateAsset(1);
		Assert.True(AssetBar.selected == null && Lit(0) == 0 && ab.assetsOnScene[1].activeSelf);
		// After asset 2 is removed, activating 1 and then 2 gives the sibling order 1, 0, 2.
		// Activating asset 0 again leaves its hand-reactivated scene object active.
		ab.RemoveFromAssets(ab.assets[2]);
		Assert.False(Shown(2));
		ab.AcitvateAsset(1);
		ab.AcitvateAsset(2);
		Assert.Equal(new[] { 1, 0, 2 }, Enumerable.Range(0, 3).Select(i => Array.IndexOf(ab.assets, Slot(i).gameObject)));
		ab.assetsOnScene[0].SetActive(true);
		ab.AcitvateAsset(0);
		Assert.True(ab.assetsOnScene[0].activeSelf);
		// Only one highlight is lit at a time, and DeseltAll clears both the selection and the
		// highlight.
		Item(1).Select();
		Item(2).Select();
		Assert.True(Lit(1) == 0 && Lit(2) == 1);
		ab.DeseltAll();
		Assert.True(AssetBar.selected == null && Lit(2) == 0);
	}

	[Fact]
	public void AssetBarMergesAndDelaysActivation()
	{
		Play();
		AssetBar ab = Bar("a0", "a1", "new", "a3", "a4", "a5");
		ab.AcitvateAsset(0);
		ab.AcitvateAsset(1);
		Item(1).Select();
		// The merged result takes slot 0 and becomes active, the selection clears and item 1 is
		// unlit; asset 0's slot and item 1 are hidden.
		AssetBar.MergeAssets(Item(0).gameObject, Item(1).gameObject, ab.assets[2]);
		Assert.True(Slot(0) == ab.assets[2].transform && ab.assets[2].activeSelf && !AssetBar.selected && Lit(1) == 0);
		Assert.False(ab.assets[0].activeSelf || Item(1).gameObject.activeSelf);
		ab.AcitvateAsset(3);
		ab.AcitvateAsset(4);
		// Asset 3 lands in slot 1, after the merged asset.
		Assert.Same(ab.assets[3].transform, Slot(1));
		Item(4).Select();
		// MergeWithoutChange hides asset 4's slot image and highlight child and clears the
		// selection.
		AssetBar.MergeWithoutChange(Item(3).gameObject, Item(4).gameObject);
		Assert.False(ab.assets[4].GetComponent<Image>().enabled || ab.assets[4].transform.GetChild(1).gameObject.activeSelf || AssetBar.selected);
		int clicks = 0;
		UIObjectClickEvents ui = Item(3).GetComponent<UIObjectClickEvents>();
		ui.onClick.AddListener(() => clicks++);
		// For 0.9 seconds, asset 5 already sits in slot 2 but is not shown, and a click on item 3
		// does not reach its onClick. At 1.1 seconds it shows, its scene object is off, and clicks
		// pass again.
		ab.AcitvateAssetDelay(5);
		ui.OnPointerClick(null);
		Engine.RunSeconds(0.9f);
		Assert.True(Slot(2) == ab.assets[5].transform && clicks == 0 && !Shown(5));
		Engine.RunSeconds(0.2f);
		ui.OnPointerClick(null);
		Assert.True(clicks == 1 && Shown(5) && !ab.assetsOnScene[5].activeSelf);
	}

	[Fact]
	public void AssetBarKeepsAFirstSiblingAndTheDelayedAddInTheLastSlotAnimatesWithAnItemSelected()
	{
		Play();
		AssetBar ab = Bar("a0", "a1", "a2");
		ab.AcitvateAssetAsFirstSibling(2);
		ab.AcitvateAsset(0);
		ab.AcitvateAssetDelay(1);
		Item(0).Select();
		Engine.RunSeconds(1.1f);
		// The first-sibling asset stays first and the delayed one ends last, even with item 0
		// selected. A click on item 0 then reaches onClick, and assets 1 and 2 show.
		Assert.Equal(new[] { 2, 0, 1 }, Enumerable.Range(0, 3).Select(i => Array.IndexOf(ab.assets, Slot(i).gameObject)));
		int clicks = 0;
		Item(0).GetComponent<UIObjectClickEvents>().onClick.AddListener(() => clicks++);
		Item(0).GetComponent<UIObjectClickEvents>().OnPointerClick(null);
		Assert.True(clicks == 1 && Shown(1) && Shown(2));
	}

	// ---- 4. Item use ----
	[Fact]
	public void ShovelDigsOnlyWhenSelectedAndTheLampsFollowTheirItems()
	{
		Play();
		Bar("sibica", "petrolej", "14.2.AB-lopatica");
		LopaticaZemlja lz = Add<LopaticaZemlja>("zemlja");
		int used = 0;
		lz.OnLopaticaClick.AddListener(() => used++);
		Item(1).Select();
		// CheckIfLopatica fires only with item 2 selected; with item 1 nothing fires and the
		// selection stays. After it fires, the selection clears.
		lz.CheckIfLopatica();
		Assert.True(used == 0 && AssetBar.selected == Item(1).gameObject);
		Item(2).Select();
		lz.CheckIfLopatica();
		Assert.True(used == 1 && !AssetBar.selected);
		// SHOVEL_DIGGING is silent at 0.25 seconds, playing at 0.35 and stopped again by 0.85.
		Engine.RunSeconds(0.25f);
		Assert.False(On(S.SHOVEL_DIGGING));
		Engine.RunSeconds(0.1f);
		Assert.True(On(S.SHOVEL_DIGGING));
		Engine.RunSeconds(0.5f);
		Assert.False(On(S.SHOVEL_DIGGING));

		SvetloCheck sc = Add<SvetloCheck>("svetlo");
		sc.SibicaAsset = Item(0).gameObject;
		sc.PetrolejAsset = Item(1).gameObject;
		sc.SibicaMove = O("sibicaMove");
		sc.PetrolejMove = O("petrolejMove");
		sc.lampe = new[] { O("lamp") };
		int released = 0;
		foreach (GameObject m in new[] { sc.SibicaMove, sc.PetrolejMove })
			m.AddComponent<AssetItemMouseController>().onDestinationRelesed.AddListener(() => released++);
		Engine.Frame();
		// With the lamp active, Check plays PETROLEUM_INTO_LANTERN and selects the petrolej item
		// without any release.
		sc.Check();
		Engine.RunSeconds(0.1f);
		Assert.True(On(S.PETROLEUM_INTO_LANTERN) && AssetBar.selected == sc.PetrolejAsset && released == 0);
		sc.lampe[0].SetActive(false);
		// Once the lamp is off, Sibica releases and destroys PetrolejMove, plays MATCHES and
		// selects the sibica item. A second Sibica releases and destroys SibicaMove and hides the
		// sibica asset.
		sc.Check();
		sc.Sibica();
		Engine.RunSeconds(0.1f);
		Assert.True(released == 1 && !sc.PetrolejMove && On(S.MATCHES) && AssetBar.selected == sc.SibicaAsset);
		sc.Sibica();
		Engine.Frame();
		Assert.True(released == 2 && !sc.SibicaMove && !sc.SibicaAsset.activeSelf);
	}

	// ---- 5. Mini-games ----
	static MiniGameContrloller Window(string n, Transform p, int listeners)
	{
		MiniGameContrloller mc = Add<MiniGameContrloller>(n, 0, 0, p);
		// Pads onClose with no-op persistent listeners, so a test can read one listener's state by
		// index.
		for (int i = 0; i < listeners; i++) mc.onClose.AddPersistentListener((UnityAction)(() => { }));
		return mc;
	}

	[Fact]
	public void BastaColorMiniGameFinishesWhenEveryPieceIsRight()
	{
		Play(13);
		MiniGameContrloller mc = Window("basta", L, 5);
		mc.gameObject.AddComponent<BoxCollider>();
		Animator front = Go("front", 0, 0, mc.transform, typeof(SetAnimationBool)).AddComponent<Animator>();
		front.SetBool("Front", true);
		BastaColorMiniGame b = Add<BastaColorMiniGame>("colors", 0, 0, front.transform);
		b.colors = Enumerable.Range(0, 9).Select(i => new Sprite { name = "c" + i }).ToArray();
		// Piece 4 must reach colour 8 and marks step 3; piece 8 must reach colour 1 and marks step
		// 4.
		b.pieces.Add(new BastaColorMiniGame.Piece { pieceID = 4, finalID = 8, step = 3 });
		b.pieces.Add(new BastaColorMiniGame.Piece { pieceID = 8, finalID = 1, step = 4 });
		b.maleKuglice = new[] { O("k0"), O("k1") };
		// p holds the two maleKuglice renderers followed by p0 and p1, so p[2] is p0 and p[3] is
		// p1.
		var p = b.maleKuglice.Concat(new[] { Go("p0", 0, 0, b.transform, typeof(BoxCollider)), Go("p1", 0, 0, b.transform) })
			.Select(o => o.AddComponent<SpriteRenderer>()).ToArray();
		b.pointer = O("pointer");
		b.background = Add<BoxCollider>("bg");
		GameObject box = b.openBox = Go("openBox", 0, 0, null, typeof(BoxCollider), typeof(ConstantForce), typeof(Rigidbody));
		box.SetActive(false);
		Engine.Frame();
		b.Click(0);
		Assert.True(Done[12] && p[2].sprite.name == "c5" && On(S.OKRETANJE_DUGMICA));
		b.Click(0);
		b.Click(1);
		Assert.True(Done[3] && p[0].sprite.name == "c8" && p[3].sprite.name == "c0" && !Done[4] && !Done[0]);
		// The last right click marks steps 0, 1, 2 and 4, disables the background collider, plays
		// ACHIEVEMENT and turns off the fifth onClose listener.
		b.Click(1);
		Assert.True(Done[0] && Done[1] && Done[2] && Done[4] && !b.background.enabled && On(S.ACHIEVEMENT));
		Assert.Equal(UnityEventCallState.Off, mc.onClose.GetPersistentListenerState(4));
		// At 1.3 seconds "Front" is false, the box is still hidden, and the colliders of p0 and
		// the window are destroyed. By 2.3 seconds the box shows with its collider off and the
		// background collider back on. By 3.1 seconds the box collider is on, the body is
		// kinematic and the force is off.
		Engine.RunSeconds(1.3f);
		Assert.False(front.GetBool("Front") || box.activeSelf || p[2].GetComponent<BoxCollider>() || mc.GetComponent<BoxCollider>());
		Engine.RunSeconds(1f);
		Assert.True(box.activeSelf && !box.GetComponent<BoxCollider>().enabled && b.background.enabled);
		Engine.RunSeconds(0.8f);
		Assert.True(box.GetComponent<BoxCollider>().enabled && box.GetComponent<Rigidbody>().isKinematic && !box.GetComponent<ConstantForce>().enabled);
	}

	[Fact]
	public void StainedGlassPiecesGoIntoTheirSlotsAndFinishTheWindow()
	{
		// The counter on the window's root, child 0 its MiniGameContrloller with the slots and the tray;
		// slot i wants colour i and has one glass child per colour.
		Play(8);
		VitrazCounter vc = Go("vitraz", 0, 0, null, typeof(ZoomAnimation)).AddComponent<VitrazCounter>();
		MiniGameContrloller mc = Window("window", vc.transform, 3);
		Transform slots = O("slots", mc.transform).transform, tray = O("tray", mc.transform).transform;
		var h = Enumerable.Range(0, 8).Select(i =>
		{
			VitrazHelper v = Go("slot", i, 0, slots, typeof(BoxCollider)).AddComponent<VitrazHelper>();
			for (int c = 0; c < 8; c++) O("glass", v.transform, false);
			// Slot i has ID and stepToFinish i; only slot 7's pointer starts active.
			v.vc = vc; v.ID = v.stepToFinish = i;
			v.pointer = O("pointer", v.transform, i == 7);
			return v;
		}).ToArray();
		var p = Enumerable.Range(0, 8).Select(i =>
		{
			VitrazPiece v = Go("piece", i, -5, tray, typeof(Animator)).AddComponent<VitrazPiece>();
			v.otee = v.gameObject.AddComponent<OnTriggerEnterEvent>();
			v.colorID = i;
			v.startPos = Go("start", i, -5, tray).transform;
			return v;
		}).ToArray();
		vc.helpers = h.Select(v => v.gameObject).ToArray();
		int finished = 0;
		vc.onFinish.AddListener(() => finished++);
		bool Glass(int c) => h[0].transform.GetChild(c).gameObject.activeSelf;
		// A wrong piece still shows its glass and hides the piece, but marks no step. The right
		// piece swaps in: glass 0 shows, piece 1 comes back and step 0 is marked. Clicking the
		// filled slot again empties it and unmarks step 0.
		p[1].Click();
		h[0].ClickOnPlace();
		Assert.True(Glass(1) && !p[1].gameObject.activeSelf && !h[0].goodPlace && !Done[0]);
		p[0].Click();
		h[0].ClickOnPlace();
		Assert.True(Glass(0) && !Glass(1) && p[1].gameObject.activeSelf && h[0].goodPlace && Done[0]);
		h[0].ClickOnPlace();
		Assert.True(!Glass(0) && p[0].gameObject.activeSelf && !h[0].current && !Done[0]);
		// The dragged piece follows the mouse to (3, -3). Released after entering slot 2, it plays
		// PIECE_HOLD, fills the slot, marks step 2, hides itself, clears otherObj and returns to
		// its start at (2, -5).
		Mouse(2, -5);
		p[2].Press();
		Mouse(3, -3);
		p[2].Drag();
		Near(new Vector3(3, -3, 8), p[2].transform.position);
		Engine.Send(p[2].gameObject, "OnTriggerEnter", h[2].GetComponent<BoxCollider>());
		p[2].Release();
		Assert.True(On(S.PIECE_HOLD) && h[2].current == p[2].gameObject && Done[2] && !p[2].gameObject.activeSelf && !p[2].otee.otherObj);
		Near(new Vector3(2, -5, 8), p[2].transform.position);
		for (int i = 0; i < 8; i++) if (i != 2) { p[i].Click(); h[i].ClickOnPlace(); }
		Engine.Frame();
		// After the rest are filled, onFinish fires once, every step is done and slot 7's pointer
		// is off.
		Assert.True(finished == 1 && Done.All(d => d) && !h[7].pointer.activeSelf);
		// Afterwards slots 0, 2, 3 and 6 keep their colliders, while 1, 4, 5 and 7 do not.
		Assert.Equal(new[] { true, false, true, true, false, false, true, false }, h.Select(v => v.GetComponent<BoxCollider>() != null));
		Assert.Equal(UnityEventCallState.Off, mc.onClose.GetPersistentListenerState(2));
	}

	[Fact]
	public void VitrazPomesanCountsFourPieces()
	{
		Play(10);
		AssetBar ab = Bar("14.6.AB-vitraz-deo15");
		ab.AcitvateAsset(0);
		VitrazPomesan vp = Add<VitrazPomesan>("pomesan");
		for (int i = 0; i < 4; i++) O("part", vp.transform, false);
		vp.ab = ab;
		vp.pointerPokret = O("pointerPokret");
		int all = 0;
		vp.onAllPieces.AddListener(() => all++);
		vp.AddPiece(0);
		vp.AddPiece(1);
		vp.AddPieceClick();
		// After two AddPiece calls and an AddPieceClick with nothing selected, steps 9 and 7 are
		// done but step 8 is not.
		Assert.True(Done[9] && Done[7] && !Done[8] && vp.transform.GetChild(1).gameObject.activeSelf);
		Item(0).Select();
		vp.AddPieceClick();
		// With the bar item selected, AddPieceClick marks step 8, shows child 2, hides
		// pointerPokret and takes the item off the bar. AddPiece(3) then fires onAllPieces once
		// and marks step 6.
		Assert.True(Done[8] && vp.transform.GetChild(2).gameObject.activeSelf && !vp.pointerPokret.activeSelf && !Shown(0) && all == 0);
		vp.AddPiece(3);
		Assert.True(all == 1 && Done[6]);
	}

	[Fact]
	public void Slovo1PiecesLockInTheirBoxAndAWrongBoxSendsThemBack()
	{
		Play();
		Counter counter = Add<Counter>("counter");
		counter.target = 2;
		int done = 0;
		counter.onFinish.AddListener(() => done++);
		Collider grcka = Add<BoxCollider>("kutijaGrcka", -3), rim = Add<BoxCollider>("kutijaRim", 3);
		// Letter k starts at (k, -4) and belongs to box k: 1 to kutijaGrcka at x -3, 2 to
		// kutijaRim at x 3.
		Slovo1[] sl = new[] { 1, 2 }.Select(k =>
		{
			Slovo1 x = Go("slovo", k, -4, null, typeof(SpriteRenderer), typeof(BoxCollider)).AddComponent<Slovo1>();
			x.kutija = k; x.counter = counter.gameObject;
			x.boxPosition = (k == 1 ? grcka : rim).transform;
			x.finishPosition = x.boxPosition.localPosition;
			return x;
		}).ToArray();
		Engine.Frame();
		void Drop(Slovo1 x, Collider box)
		{
			x.Pressed();
			Mouse(box.transform.position.x);
			x.Move();
			Engine.Send(x.gameObject, "OnTriggerEnter", box);
			x.Relesed();
		}
		// A right drop puts the letter at its box within one second, with its collider off and its
		// sprite masked inside.
		Drop(sl[0], grcka);
		Engine.RunSeconds(1f);
		Near(grcka.transform.position, sl[0].transform.position);
		Assert.True(!sl[0].GetComponent<Collider>().enabled && sl[0].GetComponent<SpriteRenderer>().maskInteraction == SpriteMaskInteraction.VisibleInsideMask);
		// A wrong box sends both letters back, and a letter released away from the boxes goes back too:
		// each stops at its start, unmasked.
		void Back(params Slovo1[] xs)
		{
			Engine.RunSeconds(2f);
			foreach (Slovo1 x in xs)
			{
				Near(new Vector3(x.kutija, -4, 8), x.transform.position);
				Assert.True(x.GetComponent<Collider>().enabled && x.GetComponent<SpriteRenderer>().maskInteraction == SpriteMaskInteraction.None);
			}
		}
		Drop(sl[1], grcka);
		Back(sl);
		// The exit message means letter 2 no longer counts as over kutijaGrcka, so its release at
		// (0, 2) sends it back.
		Engine.Send(sl[1].gameObject, "OnTriggerExit", grcka);
		sl[1].Pressed();
		Mouse(0, 2);
		sl[1].Move();
		sl[1].Relesed();
		Back(sl[1]);
		Drop(sl[0], grcka);
		Drop(sl[1], rim);
		// Both letters in their right boxes reach the counter's target of 2, and onFinish fires
		// once.
		Assert.Equal(1, done);
	}

	[Fact]
	public void MoveJarDragsBetweenItsLimitsAndBreaksToShowTheKey()
	{
		Play();
		GameObject go = Go("jar", 2, 0, null, typeof(BoxCollider), typeof(Rigidbody), typeof(SpriteRenderer));
		MoveJar jar = go.AddComponent<MoveJar>();
		ObjectClickEvents ev = go.AddComponent<ObjectClickEvents>();
		ev.onDrag.AddPersistentListener((UnityAction)jar.OnObjectDrag);
		jar.minX = 1.5f; jar.maxX = 2.5f;
		jar.keyObject = O("key", null, false);
		jar.brokenSprite = new Sprite();
		Engine.Frame();
		Mouse(2, 0, true);
		float[] x = new[] { 3, 1.8f, 1.4f, 2.2f }.Select(m => { Mouse(m); return (float)Math.Round(go.transform.position.x, 3); }).ToArray();
		Mouse(2, 0, false);
		// Moving to 3 clamps at maxX 2.5, and 1.8 is followed. Moving to 1.4 goes below minX, and
		// after that the jar no longer follows, staying at 1.4 when the mouse goes to 2.2.
		Assert.Equal(new[] { 2.5f, 1.8f, 1.4f, 1.4f }, x);
		jar.ChangeSpriteToBroken();
		Assert.True(On(S.BOTTLE_BREAK) && jar.keyObject.activeSelf && go.GetComponent<Rigidbody>().isKinematic && ev.onDrag == null);
		Assert.Same(jar.brokenSprite, go.GetComponent<SpriteRenderer>().sprite);
		// Breaking moves the jar up to y 0.23 and places the key at local offset (0.268, 0.079)
		// from it.
		Near(new Vector3(1.4f, 0.23f, 8), go.transform.position);
		Near(go.transform.TransformPoint(new Vector3(0.268f, 0.079f, 0)), jar.keyObject.transform.position);
	}

	[Fact]
	public void BallGamesPushTheBallLightTheArrowsAndFinish()
	{
		Play();
		try
		{
			// MoveMove: the ball three levels under its MiniGameContrloller, five under the level.
			MiniGameContrloller mc = Window("mini", O("holder").transform, 0);
			mc.onClose.AddListener(() => O("closed"));
			Transform t = O("board", O("maze", mc.transform).transform).transform;
			MoveMove mm = Go("ball", 0, 0, t, typeof(Rigidbody)).AddComponent<MoveMove>();
			Rigidbody rb = mm.GetComponent<Rigidbody>();
			mm.speed = 10; mm.maxForce = 5;
			mm.pressed = Enumerable.Range(0, 4).Select(i => O("arrow", t, false)).ToArray();
			Input.SetAxis("Horizontal", 1);
			Engine.RunSeconds(1f);
			// With Horizontal 1 for one second, speed 10 and maxForce 5, x velocity settles at
			// 5–5.2 and arrow 3 is lit.
			Assert.True(rb.velocity.x >= 5f && rb.velocity.x <= 5.2f && mm.pressed[3].activeSelf && !mm.pressed[2].activeSelf);
			Input.SetAxis("Horizontal", 0);
			mm.BallAddForceClick(0, -1);
			Engine.Frame();
			// BallAddForceClick(0, -1) unlights arrow 3 and leaves y velocity at -0.2 after one
			// frame.
			Assert.True(!mm.pressed[3].activeSelf && Math.Abs(rb.velocity.y + 0.2f) < 0.001f);
			mm.Finish();
			// At 1.35 seconds after Finish, the body is kinematic and onClose has run but the door
			// is shut; it opens by 1.75 seconds.
			Engine.RunSeconds(1.35f);
			Assert.True(rb.isKinematic && GameObject.Find("closed") && !Level.doorOpened);
			Engine.RunSeconds(0.4f);
			Assert.True(Level.doorOpened);

			// BallAccelerometer on the board "mini igrica": falling off restarts through TerenController.
			TerenController tc = Add<TerenController>("mini igrica");
			tc.pressed = Enumerable.Range(0, 4).Select(i => O("arrow", tc.transform, false)).ToArray();
			BallAccelerometer ba = Go("ball", 0, 9, tc.transform, typeof(Rigidbody)).AddComponent<BallAccelerometer>();
			tc.ball = ba.GetComponent<Rigidbody>();
			Input.SetAxis("Vertical", 1);
			Engine.RunSeconds(1f);
			// With Vertical 1 for one second, y velocity reaches 3–3.1 and arrow 0 is lit.
			Assert.True(tc.ball.velocity.y >= 3f && tc.ball.velocity.y < 3.1f && tc.pressed[0].activeSelf);
			Input.SetAxis("Vertical", -1);
			// Below the board, at local y -0.1, the ball is stopped and put back at (0, 9, 8), and
			// arrow 1 replaces arrow 0. After two seconds under Vertical -1, y velocity is -3 to
			// -3.1.
			ba.transform.localPosition = new Vector3(2, -0.1f, 0);
			Engine.Frame();
			Assert.True(tc.pressed[1].activeSelf && !tc.pressed[0].activeSelf && tc.ball.velocity == Vector3.zero);
			Near(new Vector3(0, 9, 8), ba.transform.position);
			Engine.RunSeconds(2f);
			Assert.InRange(tc.ball.velocity.y, -3.1f, -3f);

			// MoveControl: the force is the axes times speed; gravity along -z.
			Rigidbody crb = Go("ctl", 0, 0, null, typeof(Rigidbody)).GetComponent<Rigidbody>();
			crb.gameObject.AddComponent<MoveControl>().speed = 2;
			Engine.Frame();
			Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, crb.constraints);
			// Vertical is still -1 from the board section, so with speed 2 the y velocity turns
			// negative while x stays 0. Physics.gravity is set to (0, 0, -1), which the finally
			// block restores.
			Assert.True(Math.Abs(crb.velocity.x) < 1e-6 && Math.Abs(crb.velocity.y + 0.04f) < 1e-4 && Physics.gravity == new Vector3(0, 0, -1));
		}
		finally { Physics.gravity = new Vector3(0, -9.81f, 0); }
	}

	[Fact]
	public void TracingEveryColliderShowsThePictureAndAllShapesZoomOut()
	{
		Play();
		Animator levelAnim = L.gameObject.AddComponent<Animator>();
		Lines lines = Add<Lines>("lines");
		using (Engine.AssetScope()) lines.linePrefab = new GameObject("line", typeof(MeshRenderer), typeof(BoxCollider));
		LineShape[] shapes = Enumerable.Range(0, 2).Select(i =>
		{
			LineShape sh = Add<LineShape>("shape");
			sh.pieces = 2;
			sh.slika = O("slika", sh.transform, false);
			sh.colliders = Enumerable.Range(0, 2).Select(c =>
			{
				OnTriggerEnterEvent e = Go("c", c, i, sh.transform, typeof(BoxCollider)).AddComponent<OnTriggerEnterEvent>();
				e.onEnter.AddPersistentListener((UnityAction)sh.Enter);
				return e.gameObject;
			}).ToArray();
			return sh;
		}).ToArray();
		Engine.Frame();
		GameObject Trace(LineShape sh, int upTo)
		{
			Mouse(1, 1);
			lines.OnPress();
			// Each OnPress adds a line child, and the newest one is read as the last child.
			GameObject line = lines.transform.GetChild(lines.transform.childCount - 1).gameObject;
			foreach (GameObject c in sh.colliders.Take(upTo))
			{
				Mouse(c.transform.position.x, c.transform.position.y);
				lines.OnMove();
				Engine.Send(c, "OnTriggerEnter", line.GetComponent<BoxCollider>());
			}
			lines.OnRelese();
			// Every release hides the line's renderer, whether or not the trace was complete.
			Assert.False(line.GetComponent<MeshRenderer>().enabled);
			return line;
		}
		GameObject part = Trace(shapes[0], 1);
		// Tracing only one of two colliders and then calling DeleteTrails leaves the picture
		// hidden and deactivates that line.
		shapes[0].DeleteTrails();
		Assert.False(shapes[0].slika.activeSelf || part.activeSelf);
		GameObject whole = Trace(shapes[0], 2);
		// A full trace shows the picture and hides the line, and the level animator gets "zoomOut"
		// only after the second shape is also complete.
		Assert.True(shapes[0].slika.activeSelf && !whole.activeSelf && levelAnim.triggers.Count == 0);
		Trace(shapes[1], 2);
		Assert.Equal(new[] { "zoomOut" }, levelAnim.triggers);
	}

	[Fact]
	public void TriggerEnterErrorJudgesTheReleaseOverTheObjectEntered()
	{
		Play();
		TriggerEnterError te = Add<TriggerEnterError>("finger");
		Collider[] c = Enumerable.Range(0, 3).Select(i => Add<BoxCollider>("obj", i)).ToArray();
		te.correctObjects = new[] { c[0].gameObject, c[1].gameObject };
		Engine.Frame();
		bool Release(Collider entered, bool exit = false)
		{
			Scenes.Game.sounds.StopSound(S.ERROR);
			Input.SetMouseButton(0, true); Engine.Frame();
			Engine.Send(te.gameObject, "OnTriggerEnter", entered);
			if (exit) Engine.Send(te.gameObject, "OnTriggerExit", entered);
			Input.SetMouseButton(0, false); Engine.Frame();
			return On(S.ERROR);
		}
		// Expected objects go in order. Releasing over c2 is an error, then c0 is right. c0 again
		// is an error, since c1 is now expected. c2 entered and exited is silent, since the
		// release is not over it.
		Assert.Equal(new[] { true, false, true, false }, new[] { Release(c[2]), Release(c[0]), Release(c[0]), Release(c[2], true) });
		Assert.Equal(1, TriggerEnterError.correctObjectIndex);
		// c1 completes the list, and afterwards even c2 gives no error.
		Assert.False(Release(c[1]));
		Assert.Equal(2, TriggerEnterError.correctObjectIndex);
		Assert.False(Release(c[2]));
	}

	[Fact]
	public void ArrowFliesAndTheRopeTriggerFreesTheRope()
	{
		Play(40);
		// Play(40) makes steps 38 and 39 readable, and the rope is bar item 4.
		Bar("a0", "a1", "a2", "a3", "rope").AcitvateAsset(4);
		Crossbow cb = Add<Crossbow>("crossbow");
		cb.walls = new[] { O("w0"), O("w1") };
		Arrow arrow = Go("arrow", 0, 0, null, typeof(SpriteRenderer), typeof(FadeInSprite)).AddComponent<Arrow>();
		arrow.cb = cb;
		arrow.wallWood = O("wallWood");
		Rigidbody rope = Go("Rope", 0, 0, null, typeof(BoxCollider), typeof(ConstantForce)).AddComponent<Rigidbody>();
		rope.isKinematic = true;
		rope.useGravity = rope.GetComponent<ConstantForce>().enabled = false;
		Engine.Frame();
		arrow.Fire();
		Engine.RunFrames(30);
		// Thirty frames after Fire, the firing sound plays and the arrow is at x 15.
		Assert.True(On(S.ISPALJIVANJE_STRELE) && Math.Abs(arrow.transform.position.x - 15) < 0.01f);
		Engine.Send(arrow.gameObject, "OnTriggerEnter", rope.GetComponent<BoxCollider>());
		// Hitting the rope hides both walls, disables the rope's collider, takes the rope off the
		// bar, marks steps 38 and 39, and lets the rope fall under gravity and its force.
		Assert.False(cb.walls[0].activeSelf || cb.walls[1].activeSelf || rope.GetComponent<BoxCollider>().enabled || Shown(4));
		Assert.True(Done[38] && Done[39] && rope.useGravity && !rope.isKinematic && rope.GetComponent<ConstantForce>().enabled);
		Engine.Send(arrow.gameObject, "OnTriggerEnter", Add<BoxCollider>("wallWood"));
		// Hitting a wallWood collider parents the arrow to the wallWood field's transform, not to
		// the object hit. The arrow stays still, plays its sound by 0.6 seconds, fades by 1 second
		// and is destroyed by 2 seconds.
		Assert.Same(arrow.wallWood.transform, arrow.transform.parent);
		float x = arrow.transform.position.x;
		Engine.RunSeconds(0.6f);
		Assert.True(On(S.STAVLJANJE_CEVI_NA_USISIVAC) && x == arrow.transform.position.x);
		Engine.RunSeconds(0.4f);
		Assert.True(arrow.GetComponent<SpriteRenderer>().color.a < 1);
		Engine.RunSeconds(1f);
		Assert.True(!arrow);
	}

	[Fact]
	public void ZoomTutorialZoomsToTheKeyAndBackThenMarksSteps()
	{
		Transform cam = Play().camera.transform;
		ZoomTutorial zt = Add<ZoomTutorial>("zoomTutorial");
		zt.kljuc = Go("kljuc", 1, 2).transform;
		zt.pointerZoom = O("pointerZoom");
		Animator mouse = Add<Animator>("mouse"), strelica = Add<Animator>("strelica");
		zt.mouseObject = mouse.gameObject;
		zt.strelica = strelica.gameObject;
		Engine.RunSeconds(2f);
		// The camera stays at the origin for two seconds.
		Near(Vector3.zero, cam.position);
		Engine.RunSeconds(0.6f);
		Assert.True(cam.position.z >= 4f && mouse.currentState == null);
		// At 2.6 seconds z is at least 4 and the camera lies on the line to the key: position =
		// key × (z/8). For example, z 4 gives (0.5, 1, 4).
		Near(zt.kljuc.position * (cam.position.z / 8), cam.position);
		Engine.RunSeconds(0.6f);
		Assert.True(mouse.currentState == "ScrollBackwards" && strelica.currentState == "StrelicaDown");
		Engine.RunSeconds(0.6f);
		// By 3.8 seconds the camera is back at the origin with step 0 unmarked. A second later
		// steps 0–2 are done and pointerZoom is hidden.
		Near(Vector3.zero, cam.position);
		Assert.False(Done[0]);
		Engine.RunSeconds(1f);
		Assert.True(Done[0] && Done[1] && Done[2] && !zt.pointerZoom.activeSelf);
	}

	// ---- 6. Small components ----
	[Fact]
	public void CollisionAndTriggerHelpersReactToWhatTheyMeet()
	{
		Play();
		CollisionHelper ch = Add<CollisionHelper>("ball");
		void Hit(string n) => Engine.Send(ch.gameObject, "OnCollisionEnter", new Collision { gameObject = O(n) });
		// "wasd" plays nothing, "Walls" plays only PAD_KNJIGA_NA_POD, and "blocker" plays
		// ODSKAKANJE_LOPTE and FALLING_KEY, with the bounce silent again by 0.25 seconds.
		Hit("wasd");
		Assert.False(On(S.ODSKAKANJE_LOPTE) || On(S.PAD_KNJIGA_NA_POD));
		Hit("Walls");
		Assert.True(On(S.PAD_KNJIGA_NA_POD) && !On(S.ODSKAKANJE_LOPTE));
		Hit("blocker");
		Assert.True(On(S.ODSKAKANJE_LOPTE) && On(S.FALLING_KEY));
		Engine.RunSeconds(0.25f);
		Assert.False(On(S.ODSKAKANJE_LOPTE));
		SetPositionByColliders sp = Add<SetPositionByColliders>("kljuc", 1);
		// Entering "brava" leaves the door shut. Entering the collider named "kljuc" at (3, 2)
		// snaps to it, sets locked to "locked" and opens the door.
		Engine.Send(sp.gameObject, "OnTriggerEnter", Add<BoxCollider>("brava", 3));
		Assert.False(Level.doorOpened);
		Engine.Send(sp.gameObject, "OnTriggerEnter", Add<BoxCollider>("kljuc", 3, 2));
		Near(new Vector3(3, 2, 8), sp.transform.position);
		Assert.True(SetPositionByColliders.locked == "locked" && Level.doorOpened);
		BoxCollider box = Add<BoxCollider>("trigger");
		box.gameObject.AddComponent<TriggerUpdate>();
		box.enabled = false;
		// TriggerUpdate turns a disabled collider back on within one frame.
		Engine.Frame();
		Assert.True(box.enabled);
	}

	[Fact]
	public void ParticlesPlayStopAndFadeOutOnce()
	{
		Play();
		WateringCanParticle wc = Add<WateringCanParticle>("kantica");
		wc.ps = Add<ParticleSystem>("water", 0, 0, wc.transform);
		wc.stopEarly = true;
		wc.PlayParticle();
		Engine.RunSeconds(0.25f);
		// With stopEarly, ZALIVANJE plays at 0.25 seconds and is stopped by 1.5.
		Assert.True(wc.ps.isPlaying && On(S.ZALIVANJE));
		Engine.RunSeconds(1.25f);
		Assert.False(On(S.ZALIVANJE));
		wc.playSemeSound = true;
		wc.PlayParticle();
		wc.StopParticle();
		// With playSemeSound, StopParticle plays BROOMING, stops the system and deactivates its
		// object.
		Assert.True(On(S.BROOMING) && !wc.ps.isPlaying && !wc.ps.gameObject.activeSelf);
		ParticleHelper ph = Add<ParticleHelper>("smoke");
		ParticleSystem ps = ph.gameObject.AddComponent<ParticleSystem>();
		int faded = 0;
		ph.onFadeOut.AddListener(() => faded++);
		Engine.Frame();
		ph.SetLoop(false);
		ph.FadeOut();
		Engine.RunFrames(25);
		// After 25 frames, looping is off and the start colour's alpha is 0.5 with no event yet;
		// by 60 frames onFadeOut has fired exactly once.
		Assert.True(!ps.main.loop && Math.Abs(ps.main.startColor.color.a - 0.5f) < 0.001f && faded == 0);
		Engine.RunFrames(35);
		Assert.Equal(1, faded);
	}

	[Fact]
	public void SmallComponentsLockTouchTimeAndFit()
	{
		Play();
		BocaHelper bh = Add<BocaHelper>("boce");
		bh.bottles = new[] { Add<BoxCollider>("b0"), Add<BoxCollider>("b1") };
		bh.SetAndLockColliders(false);
		bh.SetAllColliders(true);
		// The lock makes later SetAllColliders calls ignored; after unlocking, a
		// SetAllColliders(false) call applies.
		Assert.False(bh.bottles[0].enabled || bh.bottles[1].enabled);
		bh.SetAndUnlockColliders(true);
		bh.SetAllColliders(false);
		Assert.False(bh.bottles[0].enabled || bh.bottles[1].enabled);
		int[] n = Clicks("sef", 0, out _);
		openSef sef = Add<openSef>("open");
		Engine.Frame();
		// openSef deactivates itself on its first frame.
		Assert.False(sef.gameObject.activeSelf);
		sef.NoInteractible();
		Tap(0, 0);
		Engine.RunSeconds(2.4f);
		Assert.False(TouchController.interactable);
		Engine.RunSeconds(0.2f);
		Tap(0, 0);
		// Touch is still off 2.4 seconds after NoInteractible, and across both taps the "sef"
		// counts total exactly one of each.
		Assert.Equal(new[] { 1, 1, 1 }, n);

		Add<DestroyAfter>("fx").delay = 0.5f;
		openSef1 sef1 = Add<openSef1>("open1");
		ChangeMaterial cm = Add<ChangeMaterial>("glass");
		cm.sr = cm.gameObject.AddComponent<SpriteRenderer>();
		cm.mat = new Material();
		GameObject label = Go("label", 0, 0, null, typeof(RectTransform));
		((RectTransform)label.transform).sizeDelta = new Vector2(300, 50);
		BoxCollider box = label.AddComponent<BoxCollider>();
		label.AddComponent<BoxColiderSizeFitter>();
		cm.Change(0.3f);
		Engine.RunSeconds(0.25f);
		// At 0.25 seconds, fx still exists, the material is null and sef1 is inactive. The
		// collider takes the 300 width with y 1 and z 0.
		Assert.True(GameObject.Find("fx") && !cm.sr.material && !sef1.gameObject.activeSelf && box.size == new Vector3(300, 1, 0));
		sef1.gameObject.SetActive(true);
		Engine.RunSeconds(0.3f);
		// By 0.55 seconds fx is destroyed, the renderer has mat, and the reactivated sef1 stays
		// active.
		Assert.True(!GameObject.Find("fx") && cm.sr.material == cm.mat && sef1.gameObject.activeSelf);
	}
}
