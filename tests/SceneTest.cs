using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from zeroed PlayerPrefs and fresh globals, builds its scene with the example's own
/// code and plays it as the example does.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        foreach (string key in Example.prefs) PlayerPrefs.SetInt(key, 0);
        RCC_Settings.Instance = new RCC_Settings();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        SceneManager.loaded = null;
        playUI.next = false;
    }

    /// <summary>Applies the KEY=N settings (and renderers), then loads the scene.</summary>
    protected static void Load(string scene, params string[] settings)
    {
        foreach (string s in settings) Example.Do(s);
        Example.Load(scene);
    }

    protected static void Do(params string[] args)
    {
        foreach (string a in args) Example.Do(a);
    }

    protected static bool On(GameObject g) { return g.activeSelf; }

    protected static bool On(Transform parent, string child) { return parent.FindChild(child).gameObject.activeSelf; }
}
