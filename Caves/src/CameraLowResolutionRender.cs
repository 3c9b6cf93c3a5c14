/*
 * Renders this camera into a temporary texture and shows it through a UITexture, using half
 * resolution on screens wider than 1920 pixels and point filtering so the scaled pixels stay
 * sharp.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraLowResolutionRender : MonoBehaviour
{
    [SerializeField] private UITexture _uiTexture;

    private RenderTexture _rt;

    private void Awake()
    {
        int downscale = 1;
        if (Screen.width > 1920)
        {
            // Example: a 2560x1440 screen renders at 1280x720.
            downscale = 2;
        }
        _rt = RenderTexture.GetTemporary(Screen.width / downscale, Screen.height / downscale, 16, RenderTextureFormat.ARGB32);
        _rt.generateMips = false; 
        GetComponent<Camera>().targetTexture = _rt;
        _uiTexture.mainTexture = _rt;                
    }

    private void OnDestroy()
    {
        // Temporary textures must be released back to Unity's pool.
        RenderTexture.ReleaseTemporary(_rt);
        _rt = null;
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        source.filterMode = FilterMode.Point;
        destination.filterMode = FilterMode.Point;        
        Graphics.Blit(source, destination);
    }
}
