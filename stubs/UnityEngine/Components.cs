// Stand-in for Unity's Debug, Application, Resources, AudioSource, colliders, TrailRenderer, WaitForSeconds and AsyncOperation.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// persistentDataPath can be set here, while in Unity it is read-only.
    /// </summary>
    public static class Application
    {
        // 存档目录: ~/.config/unity3d/Game, 宿主和测试可以在加载场景前改掉
        public static string persistentDataPath { get; set; } = Directory.CreateDirectory(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity3d", "Game")).FullName;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Scenes.Prefab(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets isPlaying and plays no sound, unlike Unity.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class TrailRenderer : Component
    {
        public Color startColor;
        public Color endColor;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
    }
}

// 脚本 using 了这个命名空间, 但没有用到其中的类型
namespace UnityEngine.UI
{
}
