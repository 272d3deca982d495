// Stands in for the native share plug-in, which opens the phone's share sheet: it prints what would be shared.
using System;
using UnityEngine;

public static class SPShareUtility
{
	public static void ShareMedia(string caption, string message, Texture2D texture) =>
		Console.WriteLine($"share: {caption} | {message} | image {texture.width}x{texture.height}");
}
