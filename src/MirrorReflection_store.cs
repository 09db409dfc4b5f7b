using UnityEngine;

/// <summary>
/// Renders the scene as seen in this object's plane into a render texture, which the object's
/// material samples as _ReflectionTex.
/// </summary>
public class MirrorReflection_store : MonoBehaviour
{
    public Camera sourceCamera;
    private Transform objectTransform;    
    public int renderTextureSize = 512;
    public float clipPlaneOffset = 0.01f;
    public bool disablePixelLights = true;
    
    void Start()
    {
        objectTransform = this.transform;
        if (!SystemInfo.supportsRenderTextures)
        {
            print("Render textures are not available. Disabling mirror script");
            enabled = false;
            return;
        }
        // Square texture with a 16-bit depth buffer.
        renderTexture = new RenderTexture(renderTextureSize, renderTextureSize, 16);
        renderTexture.isPowerOfTwo = true;
        
        // The camera added here is what the camera property refers to from now on. Its settings
        // are copied from the main camera so the reflection matches the main view.
        this.gameObject.AddComponent("Camera");
        Camera cam = camera;
        Camera m = Camera.main;
        cam.targetTexture = renderTexture;
        cam.clearFlags = m.clearFlags;
        cam.backgroundColor = m.backgroundColor;
        cam.nearClipPlane = m.nearClipPlane;
        cam.farClipPlane = m.farClipPlane;
        cam.fieldOfView = m.fieldOfView;
        
        renderer.material.SetTexture("_ReflectionTex", renderTexture);
    }

    void Update() {

        // Maps clip-space -1..1 to texture-space 0..1 on each axis (v * 0.5 + 0.5), so -1 becomes
        // 0 and 1 becomes 1.
        var t = Matrix4x4.TRS(new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity, new Vector3(0.5f, 0.5f, 0.5f));
        // The rightmost matrix is applied first: object to world, world to main-camera view,
        // projection, then the 0..1 remap. The shader can then sample the reflection at each
        // pixel's screen position.
        renderer.material.SetMatrix("_ProjMatrix", t * Camera.main.projectionMatrix * Camera.main.worldToCameraMatrix * objectTransform.localToWorldMatrix);
    }
    
    void OnDestroy()
    {
        Destroy(renderTexture);
    }
    
    private RenderTexture renderTexture;
    private int restorePixelLightCount;

    /// <summary>
    /// The reflection camera runs only when render textures are supported, a target texture exists
    /// and sourceCamera is set.
    /// </summary>
    void LateUpdate()
    {
        if (!SystemInfo.supportsRenderTextures)
        {
            camera.enabled = false;            
            return;
        }
        
        if (camera.targetTexture == null)
        {
            camera.enabled = false;            
            return;
        }
        
        if( !sourceCamera )
        {
            camera.enabled = false;            
            return;
        }
        
        camera.enabled = true;
    }
    
    // This is called when it's known that the object will be rendered by some
    // camera. We render reflections and do other updates here.
    void OnPreCull()
    {
        if( sourceCamera )            
        {
            Vector3 pos = objectTransform.position;
            Vector3 normal = objectTransform.up;
            // Plane stored as (n, d) with n·x + d = 0, shifted by clipPlaneOffset along the
            // normal. With normal up, pos.y 0 and offset 0.01, d is -0.01 and the plane lies at y
            // = 0.01.
            float d = -Vector3.Dot (normal, pos) - clipPlaneOffset;
            var reflectionPlane = new Vector4 (normal.x, normal.y, normal.z, d);
            
            Matrix4x4 reflection = CalculateReflectionMatrix (reflectionPlane);
            // The reflection is applied in world space before the source view, so this camera sees
            // the mirrored world.
            camera.worldToCameraMatrix = sourceCamera.worldToCameraMatrix * reflection;
            
            // Setup oblique projection matrix so that near plane is our reflection
            // plane. This way we clip everything below/above it for free.
            var clipPlane = CameraSpacePlane( pos, normal );
            // CameraSpacePlane reads camera.worldToCameraMatrix, so the view matrix must be set
            // before this line.
            camera.projectionMatrix = CalculateObliqueMatrix(sourceCamera.projectionMatrix, clipPlane);
        }
        else //if not refelector camera render mirror world with unoblique projection
        {
            camera.ResetWorldToCameraMatrix();
        }
    }
    
    // Called before camera will render scene. So we can
    // flip fay-culling mode for reflection.
    void OnPreRender()
    {
        // A mirrored view flips triangle winding, so culling is reversed while this camera
        // renders. OnPostRender restores it.
        GL.SetRevertBackfacing (true);        
        if( disablePixelLights ) {
            // Saved so OnPostRender can restore the count after the reflection pass, which renders
            // without pixel lights.
            restorePixelLightCount = QualitySettings.pixelLightCount;
            QualitySettings.pixelLightCount = 0;            
        }
    }
    
    // Called after camera has rendered scene. So we have
    // to restore culling mode back to normal.
    void OnPostRender()
    {
        GL.SetRevertBackfacing (false);
        if( disablePixelLights )
            QualitySettings.pixelLightCount = restorePixelLightCount;            
    }
    
    // Given position/normal of the plane, calculates plane in camera space.
    private Vector4 CameraSpacePlane ( Vector3 pos, Vector3 normal) {
        Vector3 offsetPos = pos + normal * clipPlaneOffset; // + to avoid drawing the backside of the plane
        Matrix4x4 m = camera.worldToCameraMatrix;
        Vector3 cpos = m.MultiplyPoint( offsetPos );
        Vector3 cnormal = m.MultiplyVector( normal ).normalized;
        // w = -dot(cpos, cnormal) makes the plane pass through cpos.
        return new Vector4( cnormal.x, cnormal.y, cnormal.z, -Vector3.Dot(cpos,cnormal) );
    }
    
    // Extended sign: returns -1, 0 or 1 based on sign of a
    private static float sgn(float a) {
        // Zero gives 0 here, whereas Mathf.Sign gives 1 for zero.
        if (a > 0.0f)
            return 1.0f;
        if (a < 0.0f)
            return -1.0f;
        return 0.0f;
    }

    /// <summary>
    /// Replaces the near plane of the projection with clipPlane. Indices are column-major: [8] is
    /// m02, [14] is m23, and [2], [6], [10], [14] form the third row. q.w reads [10] and [14]
    /// before they are overwritten. The matrix is a struct, so the caller's matrix is unchanged.
    /// </summary>
    private static Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
    {
        Vector4 q = new Vector4();
        q.x = (sgn(clipPlane.x) + projection[8]) / projection[0];
        q.y = (sgn(clipPlane.y) + projection[9]) / projection[5];
        q.z = -1.0f;
        q.w = (1.0F + projection[10]) / projection[14];

        Vector4 c = clipPlane * (2.0F / (Vector4.Dot (clipPlane, q)));

        // third row = clip plane - fourth row
        projection[2] = c.x;
        projection[6] = c.y;
        projection[10] = c.z + 1.0f;
        projection[14] = c.w;
        
        return projection;
    }

    /// <summary>
    /// Reflection across a plane with unit normal n: I - 2nnᵀ plus translation -2dn. For n (0,1,0)
    /// and d -0.01, y maps to -y + 0.02, so y = 1 becomes -0.98.
    /// </summary>
    private static Matrix4x4 CalculateReflectionMatrix (Vector4 plane)
    {
        Matrix4x4 reflectionMat;
        reflectionMat.m00 = (1F - 2F*plane[0]*plane[0]);
		reflectionMat.m01 = (   - 2F*plane[0]*plane[1]);
		reflectionMat.m02 = (   - 2F*plane[0]*plane[2]);
		reflectionMat.m03 = (   - 2F*plane[3]*plane[0]);

		reflectionMat.m10 = (   - 2F*plane[1]*plane[0]);
		reflectionMat.m11 = (1F - 2F*plane[1]*plane[1]);
		reflectionMat.m12 = (   - 2F*plane[1]*plane[2]);
		reflectionMat.m13 = (   - 2F*plane[3]*plane[1]);

		reflectionMat.m20 = (   - 2F*plane[2]*plane[0]);
		reflectionMat.m21 = (   - 2F*plane[2]*plane[1]);
		reflectionMat.m22 = (1F - 2F*plane[2]*plane[2]);
		reflectionMat.m23 = (   - 2F*plane[3]*plane[2]);

		reflectionMat.m30 = 0F;
		reflectionMat.m31 = 0F;
		reflectionMat.m32 = 0F;
		reflectionMat.m33 = 1F;
        return reflectionMat;
    }
}
