/*
 * Checks the automatic third-person camera setup and the native ad buttons by loading small test
 * scenes through SceneTest and calling named actions on them. SetCameraSettings is expected to
 * size RCC_Camera's distance and height from the part's extent, ignore trail and particle
 * renderers, and leave an inactive camera untouched.
 */
using UnityEngine;
using Xunit;

public class CameraAndAdTests : SceneTest
{
    /// <summary>
    /// GameObject.Find skips inactive objects, so this lookup only works while RCCCamera is active.
    /// </summary>
    static RCC_Camera Camera { get { return GameObject.Find("RCCCamera").GetComponent<RCC_Camera>(); } }

    [Fact]
    public void AutoCameraConfig()
    {
        // The part's largest half-extent is 2 unrotated (2.23 turned 30 degrees); the trail is left out.
        Load("camera", "part:4x1.5x2", "trail:30x1x1");
        Do("SetCameraSettings");
        // The expected 2.4 is 1.2 times the unrotated half-extent of 2, and 6 below is likewise
        // 1.2 times the 10-wide part's half-extent of 5.
        Assert.Equal(2.4f, Camera.TPSDistance, 4);
        Assert.Equal(1f, Camera.TPSHeight, 4);
        Assert.Equal(Quaternion.Euler(0, 30, 0), Example.main.transform.rotation);
    }

    [Fact]
    public void CameraHeightHasAFloorParticlesAreLeftOutAndNoCameraChangesNothing()
    {
        Load("camera", "part:1x1x1");
        Do("SetCameraSettings");
        Assert.Equal(0.6f, Camera.TPSDistance, 4);
        Assert.Equal(1f, Camera.TPSHeight, 4);

        Load("camera", "part:10x4x2", "particles:50x50x50");
        Do("SetCameraSettings");
        Assert.Equal(6f, Camera.TPSDistance, 4);
        Assert.Equal(2.5f, Camera.TPSHeight, 4);

        // The camera is fetched before it is deactivated, because the Camera property cannot find
        // it afterwards.
        RCC_Camera camera = Camera;
        camera.gameObject.SetActive(false);
        Example.main.GetComponent<RCC_CameraConfig>().distance = 99;
        Do("SetCameraSettings");
        Assert.Equal(6f, camera.TPSDistance, 4);
    }

    [Fact]
    public void AdButtons()
    {
        Load("demoTest");
        Do("NativeSmall");
        Assert.Equal("", AdsManager.Instance.shown);
        Do("NativeLarge");
        Assert.Equal("large", AdsManager.Instance.shown);
    }
}
