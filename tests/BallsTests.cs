using System;
using System.Globalization;
using Spine.Unity;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The ball games, locked in their bundles and opened by the overview's own call: each played with
/// the mouse from its start button to the medal, and each one's rule on a point lost.
/// </summary>
public class BallsTests {

	/// <summary>
	/// Opens the level and presses its start button; two seconds later the game is on.
	/// </summary>
	static void open(string level){
		Play.startGame(level);
		Play.run("wait 2");
	}

	/// <summary>
	/// Where a point of the world is on the screen, as the host's mouse commands take it.
	/// </summary>
	static string screen(Vector3 world){
		Vector3 at = Camera.main.WorldToScreenPoint(world);
		return at.x.ToString(CultureInfo.InvariantCulture) + " " + at.y.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The score label of a side ("Cyralia" or "Rival") of a rally game.
	/// </summary>
	static Text score(string side){
		return GameObject.Find(side + "Result").transform.Find("label").GetComponent<Text>();
	}

	/// <summary>
	/// Plays as a person who watches the ball: presses on Cyralia and keeps the pointer where she
	/// should meet the ball (aim takes the ball's place and speed and her place) until Main has a
	/// medal; Cyralia must have won points on the way.
	/// </summary>
	static string rally(string level, Func<Vector3, Vector2, Vector3, Vector3> aim){
		open(level);
		Transform ball = GameObject.Find("Ball").transform, cyralia = GameObject.Find("Cyralia").transform;
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		Text points = score("Cyralia");
		bool won = false;
		Play.run("down " + screen(cyralia.position));
		for(int i = 0; i < 60 * 150 && Play.medal(level) == null; i++){
			Play.run("move " + screen(aim(ball.position, body.velocity, cyralia.position)));
			won |= points.text != "0";
		}
		Assert.True(won);
		Assert.Equal(0, Player.errors);
		return Play.medal(level);
	}

	/// <summary>
	/// From above: the racket goes to the height at which the ball will reach it.
	/// </summary>
	static Vector3 meet(Vector3 ball, Vector2 speed, Vector3 cyralia){
		return new Vector3(cyralia.x, speed.x > 0f ? ball.y + speed.y * (cyralia.x - ball.x) / speed.x : cyralia.y);
	}

	[Fact]
	public void pingPongIsPlayedToAMedal(){
		Assert.NotNull(rally("PingPong", meet));
	}

	[Fact]
	public void tennisIsPlayedToAMedal(){
		Assert.NotNull(rally("Tennis", meet));
	}

	[Fact]
	public void volleyballIsPlayedToAMedal(){
		// From the side: Cyralia goes to where the falling ball comes down to her hands.
		Assert.NotNull(rally("Volleyball", (ball, speed, cyralia) => {
			float g = 9.81f * 5f, rise = speed.y * speed.y - 2f * g * (cyralia.y + 0.5f - ball.y);
			return speed.x > 0f && rise >= 0f ? new Vector3(ball.x + speed.x * (speed.y + Mathf.Sqrt(rise)) / g, cyralia.y) : cyralia;
		}));
	}

	/// <summary>
	/// Cyralia returns the ball; Hein follows it, and each time he has stood still off the middle
	/// for half a second, where the ball has left his reach, he is not running.
	/// </summary>
	[Fact]
	public void aPingPongRivalWhoStandsStillDoesNotRun(){
		UnityEngine.Random.InitState(1);
		open("PingPong");
		Transform ball = GameObject.Find("Ball").transform, cyralia = GameObject.Find("Cyralia").transform, hein = GameObject.Find("Hein").transform;
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		Spine.AnimationState animation = hein.Find("skeleton").GetComponent<SkeletonAnimation>().state;
		Play.run("down " + screen(cyralia.position));
		int still = 0, stood = 0;
		for(float last = 0f; Time.time < 40f && hein.gameObject.activeSelf; last = hein.localPosition.y){
			Play.run("move " + screen(meet(ball.position, body.velocity, cyralia.position)));
			still = hein.localPosition.y == last && last != 0f ? still + 1 : 0;
			if(still != 30) continue;
			stood++;
			Assert.NotEqual("tabletennis_01_move", animation.GetCurrent(0).ToString());
		}
		Assert.True(stood > 0);
	}

	/// <summary>
	/// Presses on Cyralia, drags her by the given world offset and lets go.
	/// </summary>
	static void drag(Vector3 by){
		Vector3 cyralia = GameObject.Find("Cyralia").transform.position;
		Play.run("down " + screen(cyralia), "move " + screen(cyralia + by), "wait 0.5", "up " + screen(cyralia + by));
	}

	/// <summary>
	/// A ball that gets past Cyralia's racket into her Outside zone is the rival's point; the serve
	/// rises, so once it is played (PingPong's puts her back in the middle) she waits at the bottom.
	/// </summary>
	[Theory]
	[InlineData("PingPong")]
	[InlineData("Tennis")]
	public void aBallPastCyraliaIsTheRivalsPoint(string level){
		open(level);
		Rigidbody2D ball = GameObject.Find("Ball").GetComponent<Rigidbody2D>();
		Assert.True(Play.until(() => ball.velocity != Vector2.zero, 4f));
		drag(new Vector3(0f, -5f));
		Assert.True(Play.until(() => score("Rival").text == "1", 10f));
		Assert.Equal("0", score("Cyralia").text);
	}

	/// <summary>
	/// A serve that comes down in Cyralia's court is the rival's point; she waits at the back, where
	/// no serve comes down to her hands.
	/// </summary>
	[Fact]
	public void aServeThatLandsInCyraliasCourtIsTheRivalsPoint(){
		open("Volleyball");
		drag(new Vector3(5f, 0f));
		Assert.True(Play.until(() => score("Rival").text == "1", 4f));
		Assert.Equal("0", score("Cyralia").text);
	}

	/// <summary>
	/// Pulls back from a press by the given screen pixels, holds and lets go; the ball flies off the
	/// other way, and the next is ready.
	/// </summary>
	static void shoot(int pullX, int pullY){
		string at = (600 - pullX) + " " + (400 - pullY);
		Play.run("down 600 400", "move " + at, "wait 1", "up " + at, "wait 4");
	}

	[Fact]
	public void basketballIsPlayedToAMedal(){
		open("Basketball");
		for(int i = 0; i < 3; i++) shoot(92, 92);
		Assert.True(Play.until(() => Play.medal("Basketball") != null, 3f));
		// Three baskets make 9, more than either robot can have.
		Assert.Equal("GoldMedal", Play.medal("Basketball"));
		Assert.Equal(0, Player.errors);
	}

	/// <summary>
	/// While Cyralia aims, the arrow stands 50 plus half again the pull's length along the indicator,
	/// which stands over the ball, away from the world's origin.
	/// </summary>
	[Fact]
	public void theArrowMovesAlongTheIndicatorByThePull(){
		open("Basketball");
		Play.run("down 600 400", "move 508 308");
		Transform arrow = GameObject.Find("Game").GetComponent<GameBase>().basketball.indicator.arrow.transform;
		Assert.Equal(50f + 1.5f * Mathf.Sqrt(2f * 92f * 92f), arrow.localPosition.x, 2);
	}

	/// <summary>
	/// A miss scores nothing: a short throw onto the floor, and a flat one from the side that meets
	/// the front rim instead of the Goal.
	/// </summary>
	[Theory]
	[InlineData(40, 40)]
	[InlineData(247, 131)]
	public void aMissedBasketScoresNothing(int pullX, int pullY){
		open("Basketball");
		Basketball basketball = GameObject.Find("Game").GetComponent<GameBase>().basketball;
		shoot(pullX, pullY);
		Assert.Equal(2, basketball.balls.Count);
		Assert.Equal("0", basketball.UiSignCyraliaResult.text);
		Assert.True(basketball.balls[0].activeSelf);
	}
}
