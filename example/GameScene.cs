// The scene the Unity editor would hold, built in code: the objects, prefabs, tags and references
// that GameManager.Start and the scripts look up. Art and sound are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
	/// <summary>
	/// Build wires each scene object into GameManager's public fields, and the helpers at the end
	/// each add one kind of component with fixed settings. Every reusable object goes through
	/// Prefab, which hands the new object to Scene.MakePrefab and returns what that gives back.
	/// Build fills the fields it knows by hand before BuildUI fills the rest by reflection.
	/// </summary>
	public static class GameScene
	{
		/// <summary>Empties the scene and builds it afresh; Start runs with the first frame.</summary>
		public static GameManager Build ()
		{
			Scene.Clear ();

			// Placed 10 up and 8 behind the origin and pitched down 25 degrees; the MainCamera tag
			// is the one Unity's Camera.main looks for.
			GameObject cam = Make ("Main Camera", null, "MainCamera", new Vector3 (0, 10, -8));
			cam.transform.rotation = Quaternion.Euler (25, 0, 0);
			cam.AddComponent<Camera> ();
			// The overlay effect exists from the start but begins disabled.
			cam.AddComponent<ScreenOverlay> ().enabled = false;

			Light light = Make ("Directional Light", null, null, new Vector3 (0, 20, 0)).AddComponent<Light> ();

			GameObject manager = Make ("GameManager", null, "GameController", Vector3.zero);
			GameManager gm = manager.AddComponent<GameManager> ();
			manager.AddComponent<AudioSource> ();
			manager.AddComponent<AudioSource> ();

			// Sits 120 units ahead, the same z at which PlayerBullet returns to its pool; tags are
			// compared as exact strings, so they must stay spelled as written here.
			GameObject generator = Make ("CarGenerator", null, "carGeneratory", new Vector3 (0, 0, 120));
			CarGenerator carGen = generator.AddComponent<CarGenerator> ();
			carGen.carList = new[] { Prefab ("car"), Prefab ("car2"), Prefab ("truck") };
			// Range(1, 4) yields 1 to 4, so each list holds four textures, boss_colour_1 to
			// boss_colour_4 and boss_ferrari_colour_1 to boss_ferrari_colour_4.
			carGen.bossColourList = Enumerable.Range (1, 4).Select (i => Resources.Load<Texture> ("boss_colour_" + i)).ToArray ();
			carGen.bossColourListFerrari = Enumerable.Range (1, 4).Select (i => Resources.Load<Texture> ("boss_ferrari_colour_" + i)).ToArray ();
			carGen.mainLight = light;

			// A trigger 30 wide and 2 deep centred at z 3 spans z 2 to 4; DoubleDamage returns
			// itself to its pool when it enters a collider tagged carPass.
			GameObject carPass = Make ("CarPass", null, "carPass", new Vector3 (0, 1, 3));
			Box (carPass, Vector3.zero, new Vector3 (30, 10, 2), true);
			CarPass pass = carPass.AddComponent<CarPass> ();
			pass.carGen = generator;
			pass.gameMan = manager;

			// Its 20-deep trigger spans z 200 to 220, beyond the car generator.
			GameObject cleaner = Make ("ForwardCleaner", null, null, new Vector3 (0, 1, 210));
			Box (cleaner, Vector3.zero, new Vector3 (30, 10, 20), true);
			cleaner.AddComponent<ForwardCleaner> ();

			GameObject bossStop = Make ("BossStop", null, null, new Vector3 (0, 1, 28.5f));
			Box (bossStop, Vector3.zero, new Vector3 (30, 10, 1), true);
			bossStop.AddComponent<BossStop> ();
			// BossStop starts inactive, so its trigger takes no part until something activates it.
			bossStop.SetActive (false);

			GameObject floor = Make ("Floor", null, "Floor", new Vector3 (0, -0.5f, 150));
			// A solid box 1 high centred at y -0.5 puts the floor's top at y 0 and spans z -50 to
			// 350; Nade bursts when it touches the Floor tag.
			Box (floor, Vector3.zero, new Vector3 (40, 1, 400), false);
			floor.AddComponent<Floor> ();

			GameObject road = Make ("RoadManager", null, null, Vector3.zero);
			RoadManager roadMan = road.AddComponent<RoadManager> ();
			roadMan.cityBlock1 = Scenery ("RoadBlockA");
			roadMan.cityBlock2 = Scenery ("RoadBlockB");
			GameObject lampposts = Make ("LamppostManager", null, null, Vector3.zero);
			LamppostManager lampMan = lampposts.AddComponent<LamppostManager> ();
			lampMan.cityBlock1 = Scenery ("Lamppost");
			lampMan.cityBlock2 = Scenery ("Lamppost2");
			GameObject city = Make ("City2DManager", null, null, Vector3.zero);
			City2DManager cityMan = city.AddComponent<City2DManager> ();
			cityMan.lampPost = Scenery ("CityLamppost");
			cityMan.cityTaller = Scenery ("CityTaller");
			cityMan.cityTall2 = Scenery ("CityTall2");
			cityMan.cityTall3 = Scenery ("CityTall3");
			cityMan.cityTall4 = Scenery ("CityTall4");
			cityMan.cityTall5 = Scenery ("CityTall5");
			cityMan.cityTall6 = Scenery ("CityTall6");
			cityMan.blendTest1 = Scenery ("CityBlend");

			// Cleanup has only a tag and a position 30 behind the origin, so it is reachable by
			// tag lookup alone.
			Make ("Cleanup", null, "Cleanup", new Vector3 (0, 0, -30));
			GameObject[] buildingSides = new GameObject[2];
			// Index 0 is the left side at x -40 and index 1 the right at x 40; Player relies on
			// that order when it hands them to cityGenLeft and cityGenRight.
			for (int side = 0; side < 2; side++) {
				buildingSides [side] = Make (side == 0 ? "CityGeneratorLeft" : "CityGeneratorRight", null, null, new Vector3 (side == 0 ? -40 : 40, 0, 150));
				CityGenerator buildings = buildingSides [side].AddComponent<CityGenerator> ();
				buildings.buildingsList = new[] { Building ("Building1"), Building ("Building2") };
			}

			gm.forwardCleaner = cleaner;
			gm.carGenerator = generator;
			gm.roadManager = road;
			gm.lamppostManager = lampposts;
			gm.buildingsScroll = city;
			// The same camera object fills both camera fields.
			gm.testCam = cam;
			gm.testCamera = cam;
			gm.carPass = carPass;
			gm.bossStop = bossStop;
			gm.mainLight = light;

			// Player needs the manager, the generator and both building sides, so it can only run
			// once those exist.
			gm.playerPrefab = Player (manager, generator, buildingSides);
			gm.redCarFixPrefab = TrafficCar ("RedCarFix", false);
			gm.yellowCarFixPrefab = TrafficCar ("YellowCarFix", false);
			gm.yellowCarFix2 = TrafficCar ("YellowCarFix2", false);
			gm.blueCarFixPrefab = TrafficCar ("BlueCarFix", false);
			gm.greenCarFixPrefab = TrafficCar ("GreenCarFix", false);
			gm.orangeCar = TrafficCar ("OrangeCarFix", false);
			gm.amberCar = TrafficCar ("AmberCarFix", false);
			// Only the truck gets the longer, taller box, 2.2 by 2 by 6 against 2.2 by 1.5 by 4.5
			// for the cars.
			gm.truckFixPrefab = TrafficCar ("TruckFix", true);
			gm.bossPrefab2 = Boss ("BossCar2");
			gm.bossFerrari = Boss ("BossCarFerrari");

			GameObject bullet = Prefab ("Bullet");
			bullet.AddComponent<PlayerBullet> ();
			// PlayerBullet moves itself by setting its position, so the body is kinematic with no
			// gravity; in Unity a trigger message needs a Rigidbody on at least one of the two
			// colliders, and this body covers the bullet's side.
			Body (bullet, true, false);
			Box (bullet, Vector3.zero, Vector3.one, true);
			gm.bullet3d = bullet;

			GameObject shell = Prefab ("BulletShell");
			shell.AddComponent<BulletShell> ();
			// The shell falls under gravity but gets no collider, so it never touches anything.
			Body (shell, false, true);
			gm.bulletShell = shell;

			// Bomb builds the falling trigger body first; the script type then decides which pool
			// the bomb goes back to and what a hit on the player does.
			gm.molotovPrefab = Bomb ("Molotov").AddComponent<Molotov> ().gameObject;
			gm.nadePrefab = Bomb ("Nade").AddComponent<Nade> ().gameObject;

			gm.bossExplosionPrefab = Effect<BossExplode> ("BossExplosion");
			gm.playerSplosion = Effect<BossExplode> ("PlayerSplosion");
			gm.bossParticlesPrefab = Effect<BossParticles> ("BossParticles");
			gm.bossHurtPrefab = Effect<BossParticles> ("BossHurt");
			gm.nonBossHurtPrefab = Effect<BossParticles> ("NonBossHurt");
			gm.nadeExplodeNew = Effect<BossParticles> ("NadeExplodeNew");
			gm.bulletShatter = Effect<BulletShatter> ("BulletShatter");
			gm.coinPickPrefab = Effect<CoinPick> ("CoinPick");
			gm.checkpoint = Effect<CheckPoint> ("Checkpoint");
			// Prefab gives Effect no tag, so the checkpoint's tag is set afterwards.
			gm.checkpoint.tag = "checkpoint";
			gm.playerCrater = Effect<Crater> ("PlayerCrater");
			gm.coinUI = Effect<CoinUI> ("CoinUI");
			gm.coinUI.AddComponent<Animator> ();

			GameObject wreck = Effect<BossDead> ("BossDead");
			// The wreck gets a non-kinematic body with no gravity and no collider.
			Body (wreck, false, false);
			gm.bossDeadPrefab = wreck;

			GameObject coin = Prefab ("Coin", "Coin");
			coin.AddComponent<Coin> ();
			// The spin script sits on a child mesh, while the 4-unit trigger box and the Coin
			// script stay on the tagged root.
			Child ("CoinMesh", coin, Vector3.zero).AddComponent<CoinSpin> ();
			Box (coin, Vector3.zero, new Vector3 (4, 4, 4), true);
			gm.coinPrefab = coin;

			// Pickups are kinematic 2-unit trigger boxes carrying the given script.
			gm.doubleDamagePickup = Pickup<DoubleDamage> ("DoubleDamage");
			gm.chargePickupPrefab = Pickup<ChargePickup> ("ChargeupPickup");
			// These prefabs are bare objects with no script, collider or body.
			gm.rapidPowerUp = Prefab ("RapidFirePickup");
			gm.bossPrefab = Prefab ("BossCar");
			gm.nadeSplosion = Prefab ("NadeSplosion");
			gm.bossBulletPrefab = Prefab ("BossBullet");
			gm.bossVan = Prefab ("BossVan");
			gm.ammoHighlightPrefab = Prefab ("AmmoHighlight");
			// Each name must match a public GameManager field exactly: GetField gives null for a
			// name it doesn't find, and the SetValue call on that null throws, stopping the build;
			// each match gets an empty prefab named after the field.
			foreach (string unused in new[] { "playerShotPrefab", "redCarPrefab", "yellowCarPrefab", "truckPrefab", "shieldPowerUp", "slowTimePowerUp", "shotHitPrefab", "streakEmitter", "chargeShotPrefab", "crater", "hpFloat", "ammoPickup", "ammoShow" }) {
				typeof (GameManager).GetField (unused).SetValue (gm, Prefab (unused));
			}
			// An empty array rather than null, so a loop over playerCars runs zero times instead
			// of throwing.
			gm.playerCars = new GameObject[0];

			// BuildUI fills only fields that are still null, so it runs after every hand
			// assignment above; run earlier, it would make a canvas placeholder for each of those
			// fields, which Show would then list.
			BuildUI (gm);
			FillClips (gm);
			return gm;
		}

		/// <summary>
		/// The canvas: one placeholder object for each UI reference of GameManager, named after it.
		/// Objects the scene starts with hidden are the ones the scripts show later.
		/// </summary>
		static void BuildUI (GameManager gm)
		{
			Transform canvas = Make ("Canvas", null, null, Vector3.zero).transform;
			// The score texts and both game over buttons are children of this overlay, so hiding
			// the overlay also takes them out of activeInHierarchy, which Game.Press checks before
			// a press.
			GameObject gameOver = UIObject ("GameOverOverlay", canvas);
			gm.GameOverOverlay = gameOver;
			gm.currentScore = UIText ("currentScore", gameOver.transform);
			gm.bestScore = UIText ("bestScore", gameOver.transform);
			gm.continueWatchAd = UIObject ("continueWatchAd", gameOver.transform);
			gm.replayButton = UIObject ("replayButton", gameOver.transform);
			gm.bossHPText = UIText ("bossHPText", canvas).gameObject;
			// The only placeholder given a Button component, so Game.Press checks its interactable
			// flag and Show can mark it off; every other button counts as pressable whenever it is
			// active.
			gm.cannonDamageButton = UIObject ("cannonDamageButton", canvas).AddComponent<Button> ();
			gm.scoreNumText = UIText ("scoreNumText", canvas);
			gm.coinHold = Make ("coinHold", canvas, null, Vector3.zero);
			gm.ammoHighlightPosition = Make ("ammoHighlightPosition", canvas, null, Vector3.zero);
			// Every public instance field that is still null and typed GameObject, Text or Image
			// gets a placeholder named after the field; player is skipped so it stays null, and
			// fields of any other type are left as they are.
			foreach (FieldInfo f in typeof (GameManager).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				if (f.GetValue (gm) != null || f.Name == "player") {
					continue;
				}
				if (f.FieldType == typeof (GameObject)) {
					f.SetValue (gm, UIObject (f.Name, canvas));
				} else if (f.FieldType == typeof (Text)) {
					f.SetValue (gm, UIText (f.Name, canvas));
				} else if (f.FieldType == typeof (Image)) {
					// An Image field receives the Image component that UIObject put on its
					// placeholder.
					f.SetValue (gm, UIObject (f.Name, canvas).GetComponent<Image> ());
				}
			}
			// Runs after the loop because it reads fields the loop has just filled; pickupText and
			// velocityText are Text fields, so their objects are the ones hidden.
			foreach (GameObject hidden in new[] { gm.backButton, gm.shopOverlay, gm.winSlide, gm.fingerImage, gm.continueButton, gm.transitionImage, gm.pickup2, gm.pickupText.gameObject, gm.velocityText.gameObject }) {
				hidden.SetActive (false);
			}
		}

		/// <summary>Every AudioClip reference of a script gets a blank clip named after it.</summary>
		static void FillClips (Component script)
		{
			// Only public instance fields typed AudioClip are filled, each from Resources.Load
			// with the field's own name; Build calls this for GameManager, and Player calls it for
			// Ferrari.
			foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.FieldType == typeof (AudioClip))) {
				f.SetValue (script, Resources.Load<AudioClip> (f.Name));
			}
		}

		static GameObject Player (GameObject manager, GameObject generator, GameObject[] buildingSides)
		{
			// The Player tag is what Nade and PlayerRange test on the collider they touch.
			GameObject car = Prefab ("Ferrari", "Player");
			Rigidbody body = Body (car, true, false);
			Box (car, new Vector3 (0, 0.3f, 0), new Vector3 (2, 1, 4), true);
			car.AddComponent<AudioSource> ();
			Ferrari ferrari = car.AddComponent<Ferrari> ();
			FillClips (ferrari);
			ferrari.gameManager = manager;
			ferrari.carGenerator = generator;
			ferrari.cityGenLeft = buildingSides [0];
			ferrari.cityGenRight = buildingSides [1];
			// The tyres sit 1 unit to each side and 1.5 behind the centre, each with a particle
			// system.
			ferrari.leftTyre = Child ("LeftTyre", car, new Vector3 (-1, 0, -1.5f));
			ferrari.leftTyre.AddComponent<ParticleSystem> ();
			ferrari.rightTyre = Child ("RightTyre", car, new Vector3 (1, 0, -1.5f));
			ferrari.rightTyre.AddComponent<ParticleSystem> ();
			ferrari.normalFerrari = Child ("NormalFerrari", car, Vector3.zero);
			ferrari.explodedFerrari = Child ("ExplodedFerrari", car, Vector3.zero);
			// ExplodedFerrari starts hidden beside the visible NormalFerrari.
			ferrari.explodedFerrari.SetActive (false);
			GameObject carBody = Child ("CarBody", ferrari.normalFerrari, Vector3.zero);
			carBody.AddComponent<Animator> ();
			CarShake shake = carBody.AddComponent<CarShake> ();
			shake.cuboid = Child ("Cuboid", carBody, Vector3.zero);
			Renderer (shake.cuboid, 2);
			shake.origTexture1 = Resources.Load<Texture> ("car_texture_1");
			shake.origTexture2 = Resources.Load<Texture> ("car_texture_2");
			shake.origTexture3 = Resources.Load<Texture> ("car_texture_3");
			ferrari.carObject = carBody;
			// One Cuboid object fills shake.cuboid, cuboid and mainMesh.
			ferrari.cuboid = shake.cuboid;
			ferrari.mainMesh = shake.cuboid;
			// Along the car's length at height 1: carCannon at z 0.5, newCannon at 2.5, the muzzle
			// at 3, cross at 6 and crosshair at 8.
			ferrari.carCannon = Child ("CarCannon", car, new Vector3 (0, 1, 0.5f));
			ferrari.carCannon.AddComponent<Animator> ();
			ferrari.actualCannon = Child ("ActualCannon", ferrari.carCannon, Vector3.zero);
			ferrari.actualCannon.AddComponent<Animator> ();
			ferrari.newCannon = Child ("NewCannon", car, new Vector3 (0, 1, 2.5f));
			// gunLocation and weapon reuse the cannon objects rather than getting their own.
			ferrari.gunLocation = ferrari.newCannon;
			ferrari.weapon = ferrari.carCannon;
			ferrari.cross = Child ("Cross", car, new Vector3 (0, 1, 6));
			ferrari.cross.AddComponent<Animator> ();
			ferrari.crosshair = Child ("Crosshair", car, new Vector3 (0, 1, 8));
			ferrari.crosshair.AddComponent<Crosshair> ();
			ferrari.speedStreaks = Child ("SpeedStreaks", car, Vector3.zero);
			ferrari.ferrariMuzzle = Child ("FerrariMuzzle", car, new Vector3 (0, 1, 3));
			ferrari.ferrariMuzzle.SetActive (false);
			ferrari.chargeParticles = Child ("ChargeParticles", car, Vector3.zero);
			ferrari.chargeParticles.SetActive (false);
			ferrari.pickupParticles = Child ("PickupParticles", car, Vector3.zero);
			ferrari.pickupParticles.SetActive (false);
			ferrari.meshList = new Mesh[0];
			return car;
		}

		static GameObject TrafficCar (string name, bool truck)
		{
			GameObject car = Prefab (name, "Traffic");
			Body (car, true, false);
			// A solid box raised 0.4; the renderer gets one material named after the prefab, such
			// as TruckFix_material_0.
			Box (car, new Vector3 (0, 0.4f, 0), truck ? new Vector3 (2.2f, 2, 6) : new Vector3 (2.2f, 1.5f, 4.5f), false);
			car.AddComponent<Traffic> ();
			Renderer (car, 1);
			return car;
		}

		/// <summary>A boss: the body, and the children BossCar2 needs behind, beside and ahead of it.</summary>
		static GameObject Boss (string name)
		{
			GameObject boss = Prefab (name, "Boss");
			Body (boss, false, false);
			Box (boss, new Vector3 (0, 0.75f, 0), new Vector3 (2.2f, 1.4f, 4), false);
			// BossCar2 is on the root, whose solid box covers z -2 to 2; PlayerBullet looks for
			// BossCar2 on the collider it enters, and the trigger zones below are separate child
			// objects without it, so shots pass through them.
			BossCar2 script = boss.AddComponent<BossCar2> ();
			script.cuboid = Child ("Cuboid", boss, Vector3.zero);
			Renderer (script.cuboid, 2);
			script.bossCarMain = Child ("BossCarMain", boss, Vector3.zero);
			script.bossCarMain.AddComponent<Animator> ();
			script.bossCarMain.AddComponent<BossTurn> ();
			// The children sit at the boss's origin and carry their offset in the box centre: the
			// rear zone spans z -13.5 to -3.5, and PlayerRange below, at z -10.05 to -3.55, lies
			// inside it.
			script.rearCollider = Child ("BehindBossCollider", boss, Vector3.zero);
			Box (script.rearCollider, new Vector3 (0, 0.8f, -8.5f), new Vector3 (3, 1.2f, 10), true);
			script.rearCollider.AddComponent<BossRearCollider> ();
			script.playerRange = Child ("PlayerRange", boss, Vector3.zero);
			Box (script.playerRange, new Vector3 (0, 0.8f, -6.8f), new Vector3 (3, 1.2f, 6.5f), true);
			script.playerRange.AddComponent<PlayerRange> ();
			script.advanceCollider = Child ("AdvanceCollider", boss, Vector3.zero);
			// The advance zone covers z 3 to 7, ahead of the boss body.
			Box (script.advanceCollider, new Vector3 (0, 0.8f, 5), new Vector3 (3, 1.2f, 4), true);
			script.advanceCollider.AddComponent<BossCarAdvanceCollider> ();
			script.bossMuzzle = Child ("BossMuzzle", boss, new Vector3 (0, 1, -2));
			script.bossMuzzle.SetActive (false);
			script.shotBits = Child ("ShotBits", boss, Vector3.zero);
			script.coolShot = Child ("CoolShot", boss, Vector3.zero);
			script.coolShot.SetActive (false);
			script.rendering = script.cuboid;
			script.whiteTexture = Resources.Load<Texture> ("white");
			script.redTexture = Resources.Load<Texture> ("red");
			return boss;
		}

		static GameObject Bomb (string name)
		{
			GameObject bomb = Prefab (name);
			Body (bomb, false, true);
			// A 0.3-unit trigger cube on a gravity body; Nade.Throw later sets the velocity and
			// the same body flags again.
			Box (bomb, Vector3.zero, new Vector3 (0.3f, 0.3f, 0.3f), true);
			return bomb;
		}

		static GameObject Effect<T> (string name) where T : MonoBehaviour
		{
			// Only the script is added: effects get no collider or body.
			GameObject effect = Prefab (name);
			effect.AddComponent<T> ();
			return effect;
		}

		static GameObject Pickup<T> (string name) where T : MonoBehaviour
		{
			GameObject pickup = Prefab (name);
			Body (pickup, true, false);
			Box (pickup, Vector3.zero, new Vector3 (2, 2, 2), true);
			pickup.AddComponent<T> ();
			return pickup;
		}

		static GameObject Scenery (string name)
		{
			GameObject block = Prefab (name);
			// Scenery carries a City script and one material named after it.
			block.AddComponent<City> ();
			Renderer (block, 1);
			return block;
		}

		static GameObject Building (string name)
		{
			GameObject building = Prefab (name);
			Renderer (building, 1);
			building.AddComponent<CityBuilding> ();
			return building;
		}

		static GameObject UIObject (string name, Transform canvas)
		{
			// Every UI placeholder gets an Image and an Animator but no Button.
			GameObject ui = Make (name, canvas, null, Vector3.zero);
			ui.AddComponent<Image> ();
			ui.AddComponent<Animator> ();
			return ui;
		}

		/// <summary>A text placeholder reads its own name until a script sets it.</summary>
		static Text UIText (string name, Transform canvas)
		{
			GameObject ui = Make (name, canvas, null, Vector3.zero);
			ui.AddComponent<Animator> ();
			Text text = ui.AddComponent<Text> ();
			// It starts with its own name as text, so Show lists it by name until a script writes
			// to it; having Text and no Image, Show counts it among the texts.
			text.text = name;
			return text;
		}

		static GameObject Make (string name, Transform parent, string tag, Vector3 position)
		{
			GameObject go = new GameObject (name);
			if (tag != null) {
				go.tag = tag;
			}
			// SetParent with false keeps the local values, so localPosition is relative to the
			// parent; with a null parent the object is at the root and localPosition is its world
			// position.
			go.transform.SetParent (parent, false);
			go.transform.localPosition = position;
			return go;
		}

		static GameObject Prefab (string name, string tag = null)
		{
			// Built at the origin and tagged only if a tag is given; the object returned is the
			// one Scene.MakePrefab gives back.
			return Scene.MakePrefab (Make (name, null, tag, Vector3.zero));
		}

		static GameObject Child (string name, GameObject parent, Vector3 position)
		{
			return Make (name, parent.transform, null, position);
		}

		static BoxCollider Box (GameObject go, Vector3 center, Vector3 size, bool trigger)
		{
			BoxCollider box = go.AddComponent<BoxCollider> ();
			box.center = center;
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}

		static Rigidbody Body (GameObject go, bool kinematic, bool gravity)
		{
			Rigidbody body = go.AddComponent<Rigidbody> ();
			body.isKinematic = kinematic;
			body.useGravity = gravity;
			return body;
		}

		static void Renderer (GameObject go, int materials)
		{
			// Loads materials named after the object with indexes 0 to materials - 1, so 2 for
			// Cuboid gives Cuboid_material_0 and Cuboid_material_1.
			go.AddComponent<MeshRenderer> ().sharedMaterials = Enumerable.Range (0, materials).Select (i => Resources.Load<Material> (go.name + "_material_" + i)).ToArray ();
		}
	}
}
