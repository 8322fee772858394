/*
 * xUnit checks of the effect, sound, link and ad scripts run against the stub engine. Each builds
 * a few objects with Make, Hidden or Room, runs Host frames of 0.02 s, and asserts positions,
 * scales, colours, play counts or console lines. Time moves only through Host.Frame and Host.Run,
 * so each expected number follows from the elapsed time and the script's rate. Near allows 0.01 of
 * distance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class EffectsTests : EngineTest {
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f);

	/// <summary>
	/// Counts the lines of the console's text that contain the given text; the stub ad SDK and
	/// OpenURL can be seen only through such lines.
	/// </summary>
	int Lines(string text) => console.ToString().Split('\n').Count(l => l.Contains(text));

	[Fact]
	public void HoldingTheMouseAtAnEdgePansWithinBounds() {
		Room();
		var alongZ = Make<gCameraController>("Camera Z");
		var alongX = Make<gCameraController_x>("Camera X");
		// The bounds run from xMin -1 to xMax 1; the last step shows both cameras stopping at 1
		// after 2 s at the left edge.
		alongZ.camBounds = alongX.camBounds = new Rect(-1, 0, 2, 0);
		Input.held = true;
		// At x 600 on the 800-wide screen nothing moves; at 760, near the right edge, 0.1 s moves
		// Z by -0.5 and X by -0.15.
		Input.mousePosition = new Vector3(600, 300, 0);
		Host.Run(1);
		Near(new Vector3(), alongZ.transform.position + alongX.transform.position);
		Input.mousePosition = new Vector3(760, 300, 0);
		Host.Run(0.1f);
		Near(new Vector3(0, 0, -0.5f), alongZ.transform.position);
		Near(new Vector3(-0.15f, 0, 0), alongX.transform.position);
		Input.mousePosition = new Vector3(40, 300, 0);
		Host.Run(2);
		Near(new Vector3(0, 0, 1), alongZ.transform.position);
		Near(new Vector3(1, 0, 0), alongX.transform.position);
	}

	[Fact]
	public void HardHitsPlayTheSoundAtMostOncePerQuarterSecond() {
		var organ = Make<OrganSND>("Organ");
		var sound = organ.gameObject.AddComponent<AudioSource>();
		var tool = Make<Collider>("Tool");
		// One frame comes first so that OrganSND gets its Start; SendMessage alone runs no Start.
		Host.Frame();
		// A hit of 1.9 is too soft; two hits of 3 at the same instant play once, and one 0.3 s
		// later plays again.
		organ.gameObject.SendMessage("OnCollisionEnter", new Collision(tool, new Vector3(0, 1.9f, 0)));
		Assert.Equal(0, sound.played);
		organ.gameObject.SendMessage("OnCollisionEnter", new Collision(tool, new Vector3(0, 3, 0)));
		organ.gameObject.SendMessage("OnCollisionEnter", new Collision(tool, new Vector3(0, 3, 0)));
		Assert.Equal(1, sound.played);
		Host.Run(0.3f);
		organ.gameObject.SendMessage("OnCollisionEnter", new Collision(tool, new Vector3(0, 3, 0)));
		Assert.Equal(2, sound.played);
	}

	[Fact]
	public void WindPushesEveryBodyBackAndSidewaysByIndex() {
		var bodies = Enumerable.Range(0, 3).Select(n => Make<Rigidbody>("Body")).ToArray();
		var stored = Make<Rigidbody>("Stored");
		stored.gameObject.SetActive(false);
		Make<AmazingWind>("Wind");
		// The stub's AddForce adds force × 0.02 and 1 s holds 50 fixed steps, so a force given
		// each step leaves that force as the velocity, e.g. -3 along z.
		Host.Run(1);
		Near(new Vector3(0, 0, 0), stored.velocity);
		Near(new Vector3(-2, 0, -3), bodies[0].velocity);
		Near(new Vector3(0, 0, -3), bodies[1].velocity);
		Near(new Vector3(2, 0, -3), bodies[2].velocity);
	}

	[Fact]
	public void SawTurnsHalfATurnASecond() {
		var saw = Make<ElectricSawRotating>("Saw");
		// Half a turn a second for 0.5 s is a quarter turn, which takes right to up.
		Host.Run(0.5f);
		Near(Vector3.up, saw.transform.Turn(Vector3.right));
	}

	[Fact]
	public void WorldmapTurnsThreeDegreesASecond() {
		var map = Make<Worldmap>("Map");
		Host.Run(30);
		Near(Vector3.right, map.transform.Turn(Vector3.forward));
	}

	[Fact]
	public void SwipeTurnsItsSpeedEachFrame() {
		var swipe = Make<gSwipe>("Swipe");
		swipe.rotator = swipe.transform;
		swipe.speed = 9;
		// 0.2 s is 10 frames, and 10 × 9 degrees turns right to up.
		Host.Run(0.2f);
		Near(Vector3.up, swipe.transform.Turn(Vector3.right));
	}

	[Fact]
	public void HeartPulsesHeartNumTimesAMinute() {
		var heart = Make<gHeart>("Heart");
		// 60 beats a minute is one a second; the checks at 1.6, 1.8, 2.3 and 2.8 s catch rest,
		// swell, rest and swell.
		heart.heartNum = 60;
		heart.img = heart.gameObject.AddComponent<RectTransform>();
		Host.Run(1.6f);
		Assert.Equal(1, heart.img.localScale.x);
		Host.Run(0.2f);
		Assert.True(heart.img.localScale.x > 1.05f);
		Host.Run(0.5f);
		Assert.Equal(Vector3.one, heart.img.localScale);
		Host.Run(0.5f);
		Assert.True(heart.img.localScale.x > 1.05f);
	}

	[Fact]
	public void FaderClearsOverTwoSecondsThenGoes() {
		var fader = Make<gFader>("Fader");
		fader.img = fader.gameObject.AddComponent<Image>();
		Host.Run(1);
		Assert.Equal(0.5f, fader.img.color.a, 0.02f);
		Host.Run(1.1f);
		// Find sees only active objects still in the world, so null means the fader is gone.
		Assert.Null(GameObject.Find("Fader"));
	}

	[Fact]
	public void ReadMeHidesAfterThreeSeconds() {
		var note = Make<ReadMeAndIDisappear>("Read me");
		Host.Run(2.9f);
		Assert.True(note.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(note.gameObject.activeSelf);
		Assert.Equal(-100, note.transform.position.y);
	}

	[Fact]
	public void TextFacesTheMainCameraAndGoesAfterThreeSeconds() {
		var cam = Make<Camera>("Camera");
		cam.tag = "MainCamera";
		// The text is 5 to the camera's right, so facing the camera means its forward points along
		// -x.
		cam.transform.position = new Vector3(0, 0, -5);
		var text = Make<TextLookingInCamera>("Text");
		text.transform.position = new Vector3(5, 0, -5);
		Host.Frame();
		Near(-Vector3.right, text.transform.Turn(Vector3.forward));
		Host.Run(3);
		Assert.Null(GameObject.Find("Text"));
	}

	[Fact]
	public void LinkButtonsShowWithAMenuPanelAndOpenTheirAddresses() {
		var links = Make<ShowHideUrls>("Links");
		links.menu = new[] { Hidden("Main menu"), Hidden("Levels") };
		links.btn1 = new GameObject("Rate");
		links.btn2 = new GameObject("More games");
		Host.Frame();
		Assert.False(links.btn1.activeSelf || links.btn2.activeSelf);
		links.menu[1].SetActive(true);
		Host.Frame();
		Assert.True(links.btn1.activeSelf && links.btn2.activeSelf);
		links.btn1.AddComponent<BtnUrl>().OpenGameURL("https://example.com/rate");
		links.btn2.AddComponent<OpenURL>().OpenURLstr("https://example.com/more");
		Assert.Equal(1, Lines("OpenURL: https://example.com/rate"));
		Assert.Equal(1, Lines("OpenURL: https://example.com/more"));
	}

	[Fact]
	public void AdsStartWithThePublisherIdAndShowAnInterstitialEveryFiftySeconds() {
		var ads = Make<LANRIDORHeyzap>("Ads");
		ads.publisherId = "publisher-42";
		ads.test = true;
		ads.banner = ads.bannerIsBottom = true;
		Host.Frame();
		Assert.Equal(1, Lines("Heyzap: start publisher-42"));
		Assert.Equal(1, Lines("Heyzap: mediation test suite"));
		Assert.Equal(1, Lines("Heyzap: banner at bottom"));
		Assert.Equal(1, Lines("Heyzap: interstitial"));
		// The first frame ends at 0.02 s, so 49.9 s more reaches 49.92, short of 50, and 0.2 s
		// more passes it.
		Host.Run(49.9f);
		Assert.Equal(1, Lines("Heyzap: interstitial"));
		Host.Run(0.2f);
		Assert.Equal(2, Lines("Heyzap: interstitial"));
		// With timeScale 0, Frame adds no time, so 60 s of frames show no new interstitial.
		Time.timeScale = 0;
		Host.Run(60);
		Assert.Equal(2, Lines("Heyzap: interstitial"));
	}

	[Fact]
	public void AdsShowTheTopBannerOnlyWhenAskedAndNoTestSuite() {
		Make<LANRIDORHeyzap>("No banner");
		Host.Frame();
		Assert.Equal(0, Lines("Heyzap: banner") + Lines("suite"));
		// The first object already started in the earlier frame; this one has the banner on and
		// bannerIsBottom false, so the banner goes at the top.
		Make<LANRIDORHeyzap>("Top banner").banner = true;
		Host.Frame();
		Assert.Equal(1, Lines("Heyzap: banner at top"));
	}
}
