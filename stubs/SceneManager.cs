// Stand-in for Unity's SceneManagement: not Unity. The host sets the build list, each scene's name
// with what makes its objects; a load takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
    public string name;
}

public static class SceneManager
{
    public static readonly List<(string name, Action make)> scenes = new();
    static int active = -1, next = -1;

    internal static bool Loading => next >= 0;

    public static Scene GetActiveScene() => new Scene { buildIndex = active, name = scenes[active].name };

    public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;

    public static void LoadScene(string sceneName) => next = scenes.FindIndex(s => s.name == sceneName);

    internal static void Load()
    {
        if (Loading)
        {
            active = next;
            next = -1;
            scenes[active].make();
        }
    }
}
