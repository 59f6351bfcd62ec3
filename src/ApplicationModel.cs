/*
 * Static settings held for the whole run: free-version and first-load flags, the intro scene name,
 * and full-app store links.
 */
using UnityEngine;

public static class ApplicationModel
{
	public static bool freeversion = true;
	public static bool firstload = true;
	public static string IntroSceneName = "intro";
	public static string  androidfullappurl = "market://details?id=com.example.babytoyfull";
	public static string  iosfullappurl =	"https://itunes.apple.com/tc/app/baby-toy-room/id000000000?mt=8";
	
}
