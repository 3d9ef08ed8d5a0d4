using UnityEngine;

/// <summary>
/// This script automatically configures and adjusts camera distance and height to the vehicle size.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Camera/Auto Camera Config")]
public class RCC_CameraConfig : MonoBehaviour {

    private Bounds combinedBounds;
    public bool automatic = true;
    public float distance = 10f;
    public float height = 5f;

    private void Awake() {

        if (automatic) {

            // Setting rotation to identity.
            Quaternion initRot = transform.rotation;
            // Renderer bounds are world-space axis-aligned boxes, so measuring with the vehicle
            // unrotated keeps a yawed spawn from inflating the extents.
            transform.rotation = Quaternion.identity;

            // Setting distance and height to max extent of the vehicle.
            distance = MaxBoundsExtent(transform) * 1.2f;
            // Worked example: a largest half-extent of 2.5 gives distance 3 and height 1.25.
            height = MaxBoundsExtent(transform) * 0.5f;
            // Small vehicles still get a height of at least 1.
            if (height < 1f) height = 1f;

            // Setting rotation to init rotation.
            transform.rotation = initRot;

        }
    
    }

    public void SetCameraSettings() {

        RCC_Camera cam = FindObjectOfType<RCC_Camera>();

        // With no chase camera in the scene, nothing is changed.
        if (!cam)
            return;

        cam.TPSDistance = distance;
        cam.TPSHeight = height;

    }

    public static float MaxBoundsExtent(Transform obj) {

        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        Bounds b = new Bounds();
        bool haveBounds = false;

        foreach (Renderer child in renderers) {

            // Trails and particles are left out, as they can reach far beyond the body.
            if (!(child is TrailRenderer)
                && !(child is ParticleRenderer)
                && !(child is ParticleSystemRenderer)) {
            
                if (!haveBounds) {
                    haveBounds = true;
                    b = child.bounds;
                } else {
                    b.Encapsulate(child.bounds);
                }

            }

        }

        // find the maximum extent
        float maxExtent = Mathf.Max(b.extents.x, b.extents.y, b.extents.z);

        return maxExtent;
    }

}
