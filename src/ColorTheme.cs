/*
 * Holds one shared palette in static fields and fills it from a theme name, so other code can read
 * the colors after a single call. setColorTheme lowercases the name and resets the main, base,
 * progress and tutorial colors to white. It then picks at most one matching branch, which
 * overwrites some or all of the seven colors. Fields a branch does not assign keep whatever an
 * earlier call left in them, so the palette depends on call order as well as on the current name.
 * Progressbar calls it before it colors its bar, face and base images.
 */
using UnityEngine;

/// <summary>
/// Only static members are declared, so every caller shares one palette and no instance of this
/// component is needed.
/// </summary>
public class ColorTheme : MonoBehaviour
{

	/// <summary>
	/// Stays white unless a sport branch sets it, since the reset at the top of setColorTheme
	/// covers it.
	/// </summary>
	public static Color32 tutorialColor;
	/// <summary>
	/// Not reset at the top of setColorTheme, so an unknown theme name leaves the previous button
	/// color in place.
	/// </summary>
	public static Color32 buttonColor;
	public static Color32 mainColor;
	/// <summary>
	/// Progressbar paints its progressBase image with this value and its face image with mainColor.
	/// </summary>
	public static Color32 baseColor;
	/// <summary>
	/// White after every call, because the reset and each branch all assign ffffff.
	/// </summary>
	public static Color32 progressColor;
	/// <summary>
	/// Set only by the sport branches; startpage, leveloverview and unknown names leave the
	/// previous background in place.
	/// </summary>
	public static Color32 bgColor;
	/// <summary>
	/// Equal to bgColor in every branch that sets it except bike, where the sky gets its own value.
	/// </summary>
	public static Color32 skyColor;

	/// <summary>
	/// A null themeName throws on ToLower before any color changes. Matching is exact after
	/// lowercasing, so Dash and DASH both pick the dash branch, while a name with extra spaces
	/// matches nothing and only the four reset colors change.
	/// </summary>
	public static void setColorTheme(string themeName){
		themeName = themeName.ToLower();

		// These resets give each branch a white default for the fields it skips; startpage, for
		// example, leaves tutorialColor white.
		mainColor = Utils.HexToColor("ffffff");
		baseColor = Utils.HexToColor("ffffff");
		progressColor = Utils.HexToColor("ffffff");
		tutorialColor = Utils.HexToColor("ffffff");

		// startpage and leveloverview assign identical values and skip bgColor, skyColor and
		// tutorialColor, so the first two carry over from the last sport theme.
		if (themeName == "startpage") {
			buttonColor = Utils.HexToColor("ddd8c6");
			mainColor = Utils.HexToColor("d7d1c1");
			baseColor = Utils.HexToColor("d7d1c1");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "leveloverview") {
			buttonColor = Utils.HexToColor("ddd8c6");
			mainColor = Utils.HexToColor("d7d1c1");
			baseColor = Utils.HexToColor("d7d1c1");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "dash") {
			bgColor = Utils.HexToColor("FF8E4E");
			skyColor = Utils.HexToColor("FF8E4E");
			buttonColor = Utils.HexToColor("ea7f43");
			tutorialColor = Utils.HexToColor("CE611F");

			mainColor = Utils.HexToColor("6ac145");
			baseColor = Utils.HexToColor("447a2c");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "hurdle") {
			bgColor = Utils.HexToColor("79C3A0");
			skyColor = Utils.HexToColor("79C3A0");
			buttonColor = Utils.HexToColor("71b396");
			tutorialColor = Utils.HexToColor("489B76");
			
			mainColor = Utils.HexToColor("ed4b51");
			baseColor = Utils.HexToColor("9d3034");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "bike") {
			bgColor = Utils.HexToColor("EC666C");
			skyColor = Utils.HexToColor("FFE176");
			buttonColor = Utils.HexToColor("d75e63");
			tutorialColor = Utils.HexToColor("B23035");
			
			mainColor = Utils.HexToColor("3367d7");
			baseColor = Utils.HexToColor("23499c");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "swim") {
			bgColor = Utils.HexToColor("52F0FF");
			skyColor = Utils.HexToColor("52F0FF");
			buttonColor = Utils.HexToColor("7aebff");
			tutorialColor = Utils.HexToColor("3DC5DB");
			
			mainColor = Utils.HexToColor("ff6517");
			baseColor = Utils.HexToColor("a44515");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "shotput") {
			bgColor = Utils.HexToColor("9274ac");
			skyColor = Utils.HexToColor("9274ac");
			buttonColor = Utils.HexToColor("9274ac");
			tutorialColor = Utils.HexToColor("715489");
			
			mainColor = Utils.HexToColor("44c8f5");
			baseColor = Utils.HexToColor("39abd2");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "kayak") {
			bgColor = Utils.HexToColor("002f3d");
			skyColor = Utils.HexToColor("002f3d");
			buttonColor = Utils.HexToColor("44c8f5");
			tutorialColor = Utils.HexToColor("061e28");
			
			mainColor = Utils.HexToColor("44c8f5");
			baseColor = Utils.HexToColor("3699bb");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "pingpong") {
			bgColor = Utils.HexToColor("395b2a");
			skyColor = Utils.HexToColor("395b2a");
			buttonColor = Utils.HexToColor("cd0609");
			tutorialColor = Utils.HexToColor("273e1d");
			
			mainColor = Utils.HexToColor("cd0609");
			baseColor = Utils.HexToColor("a70709");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "highdiving") {
			bgColor = Utils.HexToColor("77eae6");
			skyColor = Utils.HexToColor("77eae6");
			buttonColor = Utils.HexToColor("f9d11b");
			tutorialColor = Utils.HexToColor("67bab7");
			
			mainColor = Utils.HexToColor("f9d11b");
			baseColor = Utils.HexToColor("d5b31b");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "ride") {
			bgColor = Utils.HexToColor("d3d992");
			skyColor = Utils.HexToColor("d3d992");
			buttonColor = Utils.HexToColor("f26b71");
			tutorialColor = Utils.HexToColor("b3ba68");
			
			mainColor = Utils.HexToColor("f26b71");
			baseColor = Utils.HexToColor("cb5c61");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "tennis") {
			bgColor = Utils.HexToColor("e57f26");
			skyColor = Utils.HexToColor("e57f26");
			buttonColor = Utils.HexToColor("ff7121");
			tutorialColor = Utils.HexToColor("ab5c0e");
			
			mainColor = Utils.HexToColor("ff7121");
			baseColor = Utils.HexToColor("d15e1e");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "fencing") {
			bgColor = Utils.HexToColor("2B3A4A");
			skyColor = Utils.HexToColor("2B3A4A");
			buttonColor = Utils.HexToColor("FAE602");
			tutorialColor = Utils.HexToColor("171f27");
			
			mainColor = Utils.HexToColor("FAE602");
			baseColor = Utils.HexToColor("beaf01");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "showjumping") {
			bgColor = Utils.HexToColor("ED4B51");
			skyColor = Utils.HexToColor("ED4B51");
			buttonColor = Utils.HexToColor("D59E4D");
			tutorialColor = Utils.HexToColor("3DC5DB");
			
			mainColor = Utils.HexToColor("D59E4D");
			baseColor = Utils.HexToColor("349cbf");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "archery") {
			bgColor = Utils.HexToColor("c9ad5a");
			skyColor = Utils.HexToColor("c9ad5a");
			buttonColor = Utils.HexToColor("283b9c");
			tutorialColor = Utils.HexToColor("ac871b");
			
			mainColor = Utils.HexToColor("283b9c");
			baseColor = Utils.HexToColor("1b2868");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "volleyball") {
			bgColor = Utils.HexToColor("649cdb");
			skyColor = Utils.HexToColor("649cdb");
			buttonColor = Utils.HexToColor("ebaa35");
			tutorialColor = Utils.HexToColor("527cab");
			
			mainColor = Utils.HexToColor("ebaa35");
			baseColor = Utils.HexToColor("c78f2b");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "basketball") {
			bgColor = Utils.HexToColor("e3c778");
			skyColor = Utils.HexToColor("e3c778");
			buttonColor = Utils.HexToColor("ff7316");
			tutorialColor = Utils.HexToColor("ad9a5d");
			
			mainColor = Utils.HexToColor("ff7316");
			baseColor = Utils.HexToColor("ca631c");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "bmx") {
			bgColor = Utils.HexToColor("f1bbb3");
			skyColor = Utils.HexToColor("f1bbb3");
			buttonColor = Utils.HexToColor("0077ABFF");
			tutorialColor = Utils.HexToColor("ba938d");
			
			mainColor = Utils.HexToColor("0077ABFF");
			baseColor = Utils.HexToColor("0d4562");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "kanu") {
			bgColor = Utils.HexToColor("63c1b1");
			skyColor = Utils.HexToColor("63c1b1");
			buttonColor = Utils.HexToColor("ff7121");
			tutorialColor = Utils.HexToColor("4f958a");
			
			mainColor = Utils.HexToColor("ff7121");
			baseColor = Utils.HexToColor("bb5c1f");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "sportgymnastik") {
			bgColor = Utils.HexToColor("239086");
			skyColor = Utils.HexToColor("239086");
			buttonColor = Utils.HexToColor("e81014");
			tutorialColor = Utils.HexToColor("1d7067");
			
			mainColor = Utils.HexToColor("e81014");
			baseColor = Utils.HexToColor("c11714");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "trampolin") {
			bgColor = Utils.HexToColor("e1e0b9");
			skyColor = Utils.HexToColor("e1e0b9");
			buttonColor = Utils.HexToColor("d93f7c");
			tutorialColor = Utils.HexToColor("adaf91i");
			
			mainColor = Utils.HexToColor("d93f7c");
			baseColor = Utils.HexToColor("b9386a");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "diskus") {
			bgColor = Utils.HexToColor("e5c14c");
			skyColor = Utils.HexToColor("e5c14c");
			buttonColor = Utils.HexToColor("F0CC50FF");
			tutorialColor = Utils.HexToColor("ae953c");
			
			mainColor = Utils.HexToColor("6ac145");
			baseColor = Utils.HexToColor("629e3f");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "longjump") {
			bgColor = Utils.HexToColor("002169");
			skyColor = Utils.HexToColor("002169");
			buttonColor = Utils.HexToColor("f9d11b");
			tutorialColor = Utils.HexToColor("0b0921");
			
			mainColor = Utils.HexToColor("f9d11b");
			baseColor = Utils.HexToColor("d3b316");
			progressColor = Utils.HexToColor("ffffff");
		}
		else if (themeName == "karate") {
			bgColor = Utils.HexToColor("ed3a63");
			skyColor = Utils.HexToColor("ed3a63");
			buttonColor = Utils.HexToColor("283b9c");
			tutorialColor = Utils.HexToColor("b3314d");
			
			mainColor = Utils.HexToColor("283b9c");
			baseColor = Utils.HexToColor("233173");
			progressColor = Utils.HexToColor("ffffff");
		}
	}

}
