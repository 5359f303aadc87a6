// Stand-in for the Unity engine (written for this project, not Unity's code): sound, animation,
// text, textures and the immediate-mode GUI keep what a person would see or hear, and play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;

        public override string ToString() => FormattableString.Invariant(
            $"AudioSource clip={clip?.name} playing={isPlaying} loop={loop} pitch={pitch:F3} volume={volume} oneShot={lastOneShot?.name}");
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animation : Component
    {
        public string playedClip { get; private set; }

        public bool Play(string animation)
        {
            playedClip = animation;
            return true;
        }

        public override string ToString() => $"Animation clip={playedClip}";
    }

    public class Animator : Component { }

    public class TextMesh : Component
    {
        public string text = "";

        public override string ToString() => $"TextMesh text={text}";
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    /// <summary>Keeps what OnGUI drew in the last frame, each with the angle it was turned by.</summary>
    public static class GUI
    {
        public static Color color;
        public static int depth;
        internal static float angle;
        public static readonly List<(Texture texture, Rect rect, float angle)> drawn = new List<(Texture, Rect, float)>();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add((image, position, angle));
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.angle += angle;
    }
}
