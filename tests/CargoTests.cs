/*
 * Runs whole levels through the Play helpers and then asserts on the resulting scene. The helpers
 * load a level and its cargo, run scripted steps such as hits, waits, clicks and trigger entries,
 * and count output lines such as "play Bang_Normal". Most tests check the cargo once before
 * clicking "Button - Embark" and again after it, asserting that each effect happens only under
 * way. Thresholds are pinned by a hit just below and one just above them. Several tests end by
 * requiring Host.Errors to be empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Jobs 18 and 19: the cargo's own behaviours, and the sea events.</summary>
public class CargoTests
{
	/// <summary>
	/// Gives the Rigidbody of the object found by name, for checks on velocity or gravity.
	/// </summary>
	static Rigidbody Body(string name) { return Find(name).GetComponent<Rigidbody>(); }

	[Fact]
	public void CollisionsMakeANoiseOrExplodeOnlyAboveTheirThresholdsUnderWay()
	{
		Level(2);
		Load("Box");
		// Hits of 7 and 7.5 bracket the box's noise threshold: the first prints no Bang_Normal
		// line and the second prints exactly one.
		Run("hit Box(Clone) 7");
		Assert.Equal(0, Count("play Bang_Normal"));
		Run("hit Box(Clone) 7.5");
		Assert.Equal(1, Count("play Bang_Normal"));
		LoadManifest();
		// Before embarking, even a hit of 20 leaves the dynamite in place.
		Run("hit Dynamite(Clone) 20", "wait 0.1");
		Assert.NotNull(Find("Dynamite(Clone)"));

		Run("click \"Button - Embark\"", "wait 1", "hit Dynamite(Clone) 10", "wait 0.1");
		Assert.Equal(0, Count("play Dynamite_Bang"));
		float before = Body("Box(Clone)").velocity.y;
		// A hit of 10 gives no bang and 10.5 gives one, so the threshold lies in (10, 10.5]. The
		// blast must also raise the box's upward velocity by more than 50.
		Run("hit Dynamite(Clone) 10.5");
		Assert.Equal(1, Count("play Dynamite_Bang"));
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.True(Body("Box(Clone)").velocity.y - before > 50f);
		Run("wait 0.2");
		// After 0.2 s the dynamite and its explosion are both gone, and three objects are still
		// counted inside the screen.
		Assert.Null(Find("Dynamite(Clone)"));
		Assert.Null(Find("Explosion(Clone)"));
		Assert.Equal(3, InsideScreen.GetInstance().NumberOfObjectsInside());
		Assert.Equal(GameManager.StateName.InGame, State);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AnimalsRattleAndBuoyancyPullsOnlyWhereTheyShould()
	{
		Level(2);
		Load("Box");
		Load("Animal");
		Run("wait 1");
		Assert.Equal(0, Count("play Tiger_Growl"));
		Assert.Equal(Vector3.zero, Body("Animal(Clone)").velocity);
		// Before embarking, the box already has a negative y velocity while the animal stays still
		// and silent.
		Assert.True(Body("Box(Clone)").velocity.y < 0f);
		LoadManifest();
		Run("click \"Button - Embark\"", "wait 2");
		// Two seconds under way must give between two and five growls, and the animal must be
		// moving.
		Assert.InRange(Count("play Tiger_Growl"), 2, 5);
		Assert.NotEqual(Vector3.zero, Body("Animal(Clone)").velocity);
	}

	[Fact]
	public void HeliumRisesOnlyUnderWayAndStaysWeightless()
	{
		Level(11);
		Load("Helium");
		Run("wait 0.5");
		Assert.Equal(0f, Body("Helium Part").velocity.y);
		// Entering and then leaving a wave must not switch gravity back on for the helium.
		Run("enter Wave \"Helium Part\"", "leave Wave \"Helium Part\"");
		Assert.False(Body("Helium Part").useGravity);
		LoadManifest();
		Run("click \"Button - Embark\"", "wait 1");
		Assert.True(Body("Helium Part").velocity.y > 0f);
	}

	[Fact]
	public void BombCountsDownAfterAHardHitThenTakesItsWholeComposite()
	{
		Level(3);
		Load("Bomb");
		Run("hit \"Bomb Part\" 20", "wait 0.5");
		Assert.Equal(0, Count("play Big_Bomb_Warning"));
		LoadManifest();
		Run("click \"Button - Embark\"", "wait 1");
		// A two-second fuse keeps the test short. Hits of 10 and 11 bracket the bomb's trigger
		// strength, and only 11 starts the warning and tints the sprite.
		Find("Bomb Part").GetComponent<CargoBomb>().TimeBeforeExploding = 2f;
		Run("hit \"Bomb Part\" 10", "wait 0.1");
		Assert.Equal(0, Count("play Big_Bomb_Warning"));
		Run("hit \"Bomb Part\" 11");
		Assert.Equal(1, Count("play Big_Bomb_Warning"));
		Assert.Equal(new Color(1f, 0.5f, 0.5f, 1f), Find("Bomb Part").GetComponent<exSprite>().color);
		Assert.True(Find("Bomb(Clone)").GetComponent<CargoCompositeMaster>().GetIsExploding());
		// Four seconds covers the fuse: the warning repeats, one Atomic_Bomb plays and the whole
		// Bomb(Clone) goes, leaving three objects in the boat.
		Run("wait 4");
		Assert.True(Count("play Big_Bomb_Warning") >= 2);
		Assert.Equal(1, Count("play Atomic_Bomb"));
		Assert.Null(Find("Bomb(Clone)"));
		Assert.Equal(3, InsideBoat.GetInstance().NumberOfObjectsInside());
		Assert.Equal(GameManager.StateName.InGame, State);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FireworksBurstForAWhileThenLeaveTheExplodedCrate()
	{
		// A fixed seed makes the random choices repeat, so exactly one of the four
		// Fireworks_Explosion prefabs appears on the hit.
		Random.InitState(7);
		Sail(4);
		Find("Fireworks Part").GetComponent<CargoFireworks>().TimeExploding = 1f;
		Run("wait 3");
		Assert.NotEqual("X 1", Text("Multiplier Label"));
		Run("hit \"Fireworks Part\" 11");
		Assert.Equal("X 1", Text("Multiplier Label"));
		Assert.Equal(1, Count("play Firework"));
		Assert.Single(Enumerable.Range(1, 4), i => Find("Fireworks_Explosion_0" + i + "(Clone)") != null);
		Run("wait 4");
		Assert.Null(Find("Fireworks(Clone)"));
		Assert.NotNull(Find("Fireworks_Exploded(Clone)"));
		Assert.True(Count("play Firework") >= 2);
		Run("wait 1.5");
		Assert.DoesNotContain(Enumerable.Range(1, 4), i => Find("Fireworks_Explosion_0" + i + "(Clone)") != null);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ACompositeIsLostOnlyWhenAllItsPartsAre()
	{
		Sail(3);
		// A wave touching one part of the bomb leaves the multiplier alone; only the crate
		// entering as well resets it to X 1.
		Run("wait 3", "enter Wave \"Bomb Part\"");
		Assert.NotEqual("X 1", Text("Multiplier Label"));
		Run("enter Wave \"Bomb Crate\"");
		Assert.Equal("X 1", Text("Multiplier Label"));
		// The composite survives while either part is still inside the screen. It is removed only
		// once both parts are out, and a single "-5" label then shows.
		Run("leave InsideScreen(Clone) \"Bomb Part\"", "wait 0.1");
		Assert.NotNull(Find("Bomb(Clone)"));
		Run("enter InsideScreen(Clone) \"Bomb Part\"", "leave InsideScreen(Clone) \"Bomb Crate\"", "wait 0.1");
		Assert.NotNull(Find("Bomb(Clone)"));
		Run("leave InsideScreen(Clone) \"Bomb Part\"", "wait 0.1");
		Assert.Null(Find("Bomb(Clone)"));
		Assert.Equal(3, InsideScreen.GetInstance().NumberOfObjectsInside());
		Assert.Equal(1, GameManager.getInstance().IngamePanel.GetComponentsInChildren<UILabel>().Count(l => l.text == "-5"));
	}

	[Fact]
	public void TheSquidRisesBesideTheBoatSwingsAndGrabsCargo()
	{
		Sail(3);
		Transform leg = Find("Squid Leg 1").transform;
		float angle = leg.localRotation.eulerAngles.z;
		SquidGrab grab = leg.GetComponent<SquidGrab>();
		grab.chanceToGrab = 1f;
		Joint joint = leg.GetComponent<Joint>();
		// With chanceToGrab at 1, the hit that names TRex(Clone) must join its body to the leg's
		// joint. After 1.1 s the joint is released and the leg has swung.
		Run("hit \"Squid Leg 1\" 1", "hit \"Squid Leg 1\" 1 TRex(Clone)");
		Assert.Same(Body("TRex(Clone)"), joint.connectedBody);
		Run("wait 1.1");
		Assert.Null(joint.connectedBody);
		Assert.NotEqual(angle, leg.localRotation.eulerAngles.z);
		Run("wait 2");
		Assert.Equal("Boat(Clone)", Find("Squid(Clone)").transform.parent.name);
		float y = Find("Squid(Clone)").transform.localPosition.y;
		Run("wait 1");
		Assert.True(Find("Squid(Clone)").transform.localPosition.y > y);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ThePsychicBalloonOfLevelThirtyDriftsWhenTheBoatSetsOff()
	{
		Level(30);
		Transform balloon = Find("Psychic_Balloon(Clone)").transform;
		Assert.Equal("Main Camera", balloon.parent.name);
		float x = balloon.localPosition.x;
		LoadManifest();
		Run("click \"Button - Embark\"", "wait 1");
		// The offset is 10 minus the boat's local x one second after embarking. Six seconds later,
		// the balloon's local x must equal its starting x plus that offset, to three decimals.
		float offset = 10f - Find("Boat(Clone)").transform.localPosition.x;
		Run("wait 6");
		Assert.Equal(x + offset, balloon.localPosition.x, 3);
	}
}
