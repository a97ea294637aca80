// Stand-in for the Unity engine, not the engine: loading scenes by build index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The host's scene builders by build index.
    public static readonly List<Action> scenes = new();
    public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
}
