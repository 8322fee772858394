/*
 * Exercises the surgery scripts by building their objects by hand, feeding them collisions,
 * triggers and clicks through SendMessage, and then stepping Host frames. Scenes is imported
 * statically, so game, missions and instrument refer to the loaded room's objects. Some tests load
 * scene 1 and run one frame instead of calling Room, so that mission settings change between the
 * first and second frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class SurgeryTests : EngineTest {
	/// <summary>Runs frames with the physics' trigger contacts of the mission's zone.</summary>
	static void Play(gMission mission, float seconds) {
		for (int i = 0; i < seconds / 0.02f; i++) {
			TouchZone(mission);
			Host.Frame();
		}
	}

	/// <summary>
	/// Sets the body's velocity along z, then delivers OnCollisionEnter with a Collision built from
	/// that body's collider and velocity, so the target sees both the hitter and its speed.
	/// </summary>
	static void Hit(GameObject target, Rigidbody by, float speed) {
		by.velocity = new Vector3(0, 0, speed);
		target.SendMessage("OnCollisionEnter", new Collision(by.GetComponent<Collider>(), by.velocity));
	}

	[Fact]
	public void MissionWinsOnlyAfterEveryGoalHoldsThreeSeconds() {
		var game = Room(2);
		// Level 2 shows only mission index 1 and its info.
		Assert.True(missions.mission[1].activeSelf);
		Assert.True(missions.missionInfo[1].activeSelf);
		Assert.False(missions.mission[0].activeSelf);
		var mission = Mission(2);
		mission.MaskRequired = true;
		mission.MaskIsOn = true;
		// The mask alone is not enough: the organ has not moved yet, so 4 s bring no win.
		Play(mission, 4);
		Assert.False(game.panelWin.activeSelf);
		mission.org1[0].transform.position += Vector3.up;
		// With the organ moved but the mask off there is still no win. With both held, 2.9 s falls
		// short and 0.2 s more crosses 3 s.
		mission.MaskIsOn = false;
		Play(mission, 4);
		Assert.False(game.panelWin.activeSelf);
		mission.MaskIsOn = true;
		Play(mission, 2.9f);
		Assert.False(game.panelWin.activeSelf);
		Play(mission, 0.2f);
		Assert.True(game.panelWin.activeSelf);
	}

	[Fact]
	public void CountdownShowsTimeLeftAndLosesAtZero() {
		// Runs one frame after loading rather than Room's two, so the countdown is set up before
		// the second frame. The hidden text is shown on that frame.
		Application.LoadLevel(1);
		Host.Frame();
		var mission = Mission();
		mission.TimerOfDoomEnabled = true;
		mission.TimeLeft = 70.5f;
		mission.TimeLeft_Text = Make<Text>("Time left");
		mission.TimeLeft_Text.gameObject.SetActive(false);
		Host.Frame();
		Assert.True(mission.TimeLeft_Text.gameObject.activeSelf);
		// 70.5 s minus one second is 69.5, shown as 01:09. After 61 s it reads 00:09, and after 71
		// s it stops at 00:00 and the lose panel opens.
		Host.Run(1);
		Assert.Equal("Time left: 01:09", mission.TimeLeft_Text.text);
		Host.Run(60);
		Assert.Equal("Time left: 00:09", mission.TimeLeft_Text.text);
		Host.Run(10);
		Assert.Equal("Time left: 00:00", mission.TimeLeft_Text.text);
		Assert.True(game.panelLose.activeSelf);
	}

	[Fact]
	public void FastInstrumentHitFreesTheOrganAndChangesTheDrain() {
		var game = Room();
		var organ = Mission().org1[0];
		var scalpel = instrument.GetComponent<Rigidbody>();
		// A hit at speed 2 from the instrument and one at speed 5 from another body both leave the
		// organ held and the drain at 1. The instrument at speed 5 frees it and raises the drain
		// to 10.
		Hit(organ, scalpel, 2);
		Hit(organ, Make<Collider>("Elbow").gameObject.AddComponent<Rigidbody>(), 5);
		Assert.True(organ.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(1, game.bloodLevelDelta);
		Hit(organ, scalpel, 5);
		Assert.False(organ.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("-10 ml/sec", game.bloodLevelDeltaText.text);
	}

	[Fact]
	public void HeadBlinksTwistsAndClosesItsEyesForGoodOnLowBlood() {
		var game = Room();
		var head = GameObject.Find("Head").GetComponent<HeadBehaviour>();
		int blinks = 0;
		// A blink counts when the texture goes from open to closed across one frame, and 1000
		// frames must hold 2 to 4 of them.
		for (int i = 0; i < 1000; i++) {
			var before = head.mr.material.mainTexture;
			Host.Frame();
			if (before == head.EyesOpen && head.mr.material.mainTexture == head.EyesClose) blinks++;
		}
		Assert.InRange(blinks, 2, 4);
		Assert.NotEqual(0, head.GetComponent<Rigidbody>().angularVelocity.y);
		Assert.Equal(0, head.GetComponent<Rigidbody>().angularVelocity.x);

		// An instrument hit costs 50 ml even at speed 1, while the napkin's hit costs nothing.
		float blood = game.bloodLevel;
		Hit(head.gameObject, instrument.GetComponent<Rigidbody>(), 1);
		Hit(head.gameObject, Make<Collider>("Napkin").gameObject.AddComponent<Rigidbody>(), 1);
		Assert.Equal(blood - 50, game.bloodLevel);

		// One frame at 1400 ml is enough: after the blood goes back to 5000, the eyes stay closed
		// for all of the next 1000 frames.
		game.bloodLevel = 1400;
		Host.Frame();
		game.bloodLevel = 5000;
		for (int i = 0; i < 1000; i++) {
			Host.Frame();
			Assert.Same(head.EyesClose, head.mr.material.mainTexture);
		}
	}

	/// <summary>
	/// Uses the tag as both name and tag and adds a renderer plus a collider to pass in trigger
	/// messages.
	/// </summary>
	static Collider Pickup(string tag) {
		var pickup = Make<MeshRenderer>(tag).gameObject;
		pickup.tag = tag;
		return pickup.AddComponent<Collider>();
	}

	[Fact]
	public void PacksHealAndTheBurgerBombHurtsOnce() {
		var game = Room();
		var patient = new GameObject("Patient");
		patient.AddComponent<HealsAndBombs>();
		var pack = Pickup("HealthPack");
		var mini = Pickup("HealthMini");
		var bomb = Pickup("BurgerBomb");
		float blood = game.bloodLevel;
		// A second entry of the same pack adds nothing, and the used pack turns black. The mini
		// pack adds 500 and is deactivated.
		patient.SendMessage("OnTriggerEnter", pack);
		patient.SendMessage("OnTriggerEnter", pack);
		Assert.Equal(blood + 1000, game.bloodLevel);
		Assert.Equal(Color.black, pack.GetComponent<Renderer>().material.color);
		patient.SendMessage("OnTriggerEnter", mini);
		Assert.Equal(blood + 1500, game.bloodLevel);
		Assert.False(mini.gameObject.activeSelf);
		// Two stay events from the bomb take 3000 ml once, not twice.
		patient.SendMessage("OnTriggerStay", bomb);
		patient.SendMessage("OnTriggerStay", bomb);
		Assert.Equal(blood - 1500, game.bloodLevel);
	}

	[Fact]
	public void MovedBurgerExplodesFiveSecondsLater() {
		var burger = Make<BurgerExplosion>("Burger");
		var look = burger.gameObject.AddComponent<MeshRenderer>();
		var box = burger.gameObject.AddComponent<Collider>();
		burger.Fitil = Hidden("Fuse");
		burger.ExplosionParticles = Hidden("Particles");
		burger.ExplosionSphere = Hidden("Sphere");
		burger.ExplosionSphere.AddComponent<ExplosionSphereGrow>();
		// Left unmoved for 6 s, the fuse stays off. Moving the burger lights it, and it explodes
		// between 4.9 and 5.1 s later, hiding its renderer and collider and showing the particles.
		Host.Run(6);
		Assert.False(burger.Fitil.activeSelf);
		burger.transform.position += Vector3.up;
		Host.Frame();
		Assert.True(burger.Fitil.activeSelf);
		Host.Run(4.9f);
		Assert.True(look.enabled);
		Host.Run(0.2f);
		Assert.False(look.enabled);
		Assert.False(box.enabled);
		Assert.True(burger.ExplosionParticles.activeSelf);
		// By then the sphere has grown past 1.2, and it is gone 0.2 s later.
		Assert.True(GameObject.Find("Sphere").transform.localScale.x > 1.2f);
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("Sphere"));
	}

	/// <summary>
	/// Builds a face at (0, 0.5, 1), linked to the room's head and missions, with a separate mask
	/// that has a rigidbody and a collider.
	/// </summary>
	static MaskConnection Face() {
		var face = Make<MaskConnection>("Face");
		face.transform.position = new Vector3(0, 0.5f, 1);
		face.mc = missions;
		face.mr = face.gameObject.AddComponent<MeshRenderer>();
		face.Head = GameObject.Find("Head");
		face.mask = new GameObject("Mask");
		face.mask.AddComponent<Rigidbody>();
		face.mask.AddComponent<Collider>();
		return face;
	}

	[Fact]
	public void MaskOnTheFaceIsSeenByTheMissionAndClosesTheEyes() {
		// Loaded with a single frame so that MaskRequired is set before the second frame.
		Application.LoadLevel(1);
		Host.Frame();
		Mission().MaskRequired = true;
		var face = Face();
		var head = GameObject.Find("Head").GetComponent<HeadBehaviour>();
		Host.Run(1);
		Assert.False(head.CloseYourEyes);
		// Only the mask's trigger entry puts it on. After 2 s the mission sees it, the mask is
		// held kinematic and the eyes close, and leaving the trigger clears MaskIsOn after one
		// frame.
		face.gameObject.SendMessage("OnTriggerEnter", face.mask.GetComponent<Collider>());
		Host.Run(2);
		Assert.True(Mission().MaskIsOn);
		Assert.True(face.mask.GetComponent<Rigidbody>().isKinematic);
		Assert.Same(head.EyesClose, head.mr.material.mainTexture);
		face.gameObject.SendMessage("OnTriggerExit", face.mask.GetComponent<Collider>());
		Host.Frame();
		Assert.False(Mission().MaskIsOn);
	}

	[Fact]
	public void MissionWithoutTheMaskGetsItSnappedOn() {
		// When the mission does not require a mask, one frame snaps the mask to the face's
		// position, holds it and sets CloseYourEyes.
		Room();
		var face = Face();
		Host.Frame();
		Assert.True(face.mask.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(face.transform.position, face.mask.transform.position);
		Assert.True(face.Head.GetComponent<HeadBehaviour>().CloseYourEyes);
	}

	[Fact]
	public void SyringeAnaesthetisesNearTheMissionOnlyWithTheMask() {
		Application.LoadLevel(1);
		Host.Frame();
		var mission = Mission();
		mission.AnaesteticRequired = true;
		var vein = Make<MeshRenderer>("Vein").gameObject.AddComponent<Collider>();
		// With the vein at x = 1 nothing happens. At x = 0.2 it asks for the mask without
		// anaesthetising, and with the mask on it anaesthetises and shows the text.
		vein.transform.position = new Vector3(1, 0, 0);
		mission.AnaesteticTarget = vein.gameObject;
		var syringe = Make<SyringeInjection>("Syringe");
		syringe.mc = missions;
		syringe.AnaesteticText = Hidden("Anaesthetic text");
		syringe.NeedWearMaskText = Hidden("Wear the mask");
		Host.Frame();
		syringe.gameObject.SendMessage("OnTriggerEnter", vein);
		Assert.False(syringe.NeedWearMaskText.activeSelf);
		vein.transform.position = new Vector3(0.2f, 0, 0);
		syringe.gameObject.SendMessage("OnTriggerEnter", vein);
		Assert.True(syringe.NeedWearMaskText.activeSelf);
		Assert.False(mission.Anaesteted);
		mission.MaskIsOn = true;
		syringe.gameObject.SendMessage("OnTriggerEnter", vein);
		Assert.True(syringe.AnaesteticText.activeSelf);
		Assert.True(mission.Anaesteted);
	}

	/// <summary>
	/// Places a small collider 2 units along the camera ray through the screen point and writes the
	/// point's x into its name, which Click parses back.
	/// </summary>
	static GameObject ButtonAt(Vector3 screen) {
		var button = Make<Collider>("Button " + screen.x).gameObject;
		var ray = game.cam.ScreenPointToRay(screen);
		button.transform.position = ray.origin + ray.direction * 2;
		button.transform.localScale = Vector3.one * 0.2f;
		return button;
	}

	/// <summary>
	/// Holds the mouse for one frame at the button's x and a y of 300, then releases it on the next
	/// frame.
	/// </summary>
	static void Click(GameObject button) {
		Input.mousePosition = new Vector3(float.Parse(button.name.Split(' ')[1]), 300, 0);
		Input.held = true;
		Host.Frame();
		Input.held = false;
		Host.Frame();
	}

	[Fact]
	public void ClickingBothButtonsWithTheMaskDropsTheNapkin() {
		Room();
		var napkin = Make<Rigidbody>("Napkin");
		napkin.isKinematic = true;
		napkin.gameObject.AddComponent<Collider>().enabled = false;
		var buttons = Make<NapkinAndButtons>("Napkin buttons");
		buttons.Napkin = napkin.gameObject;
		buttons.Button1 = ButtonAt(new Vector3(400, 300, 0));
		buttons.Button2 = ButtonAt(new Vector3(600, 300, 0));
		buttons.mainCamera = game.cam;
		buttons.gm = game;
		buttons.mc = missions;
		buttons.HeShouldWearMask_Text = Hidden("Wear the mask");
		// Without the mask, the wear-mask text shows and the button stays. With the mask, each
		// clicked button is destroyed, and the napkin drops and gets its collider back only after
		// the second.
		Click(buttons.Button2);
		Assert.True(buttons.HeShouldWearMask_Text.activeSelf);
		Assert.NotNull(GameObject.Find("Button 600"));
		Mission().MaskIsOn = true;
		Click(buttons.Button1);
		Assert.Null(GameObject.Find("Button 400"));
		Assert.True(napkin.isKinematic);
		Click(buttons.Button2);
		Assert.Null(GameObject.Find("Button 600"));
		Assert.False(napkin.isKinematic);
		Assert.True(napkin.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void PointerOpensMissionFiveAndHidesOnceItsOrganMoves() {
		Room();
		// StartPointer42 opens mission index 4, tags its first organ org1 and shows that mission's
		// string on the pointer.
		missions.StartPointer42();
		Assert.True(missions.mission[4].activeSelf);
		Assert.True(missions.missionInfo[4].activeSelf);
		Assert.Equal("org1", missions.org1[4].tag);
		Assert.Equal(missions.missionString[4], missions.pp.text.text);
		Host.Run(1);
		var organ = missions.org2[4];
		Assert.True(missions.pp.gameObject.activeSelf);
		// After a second the arrow sits about 1 above the second organ. Once that organ moves up
		// at 1.5, the pointer hides.
		Assert.Equal(organ.transform.position.y + 1, missions.pp.arrow.transform.position.y, 0.1f);
		organ.GetComponent<Rigidbody>().velocity = new Vector3(0, 1.5f, 0);
		Host.Frame();
		Assert.False(missions.pp.gameObject.activeSelf);
	}

	[Fact]
	public void IntestineIsFreedByARopeAndTakesTheReferenceColour() {
		var rope = Make<Rigidbody>("Rope");
		rope.isKinematic = true;
		rope.tag = "IntestineRope";
		var gut = Make<IntestineRopeKinematic>("Intestine");
		var body = gut.gameObject.AddComponent<Rigidbody>();
		body.isKinematic = true;
		gut.gameObject.AddComponent<MeshRenderer>();
		var colour = gut.gameObject.AddComponent<IntestineColorization>();
		colour.ReferenceRenderer = Make<MeshRenderer>("Reference");
		// While the rope is kinematic the gut stays held. Freeing the rope frees the gut, which
		// then takes the reference renderer's colour.
		Host.Run(1);
		Assert.True(body.isKinematic);
		colour.ReferenceRenderer.material.color = Color.red;
		rope.isKinematic = false;
		Host.Frame();
		Assert.False(body.isKinematic);
		Assert.Equal(Color.red, gut.GetComponent<Renderer>().material.color);
	}
}
