/*
 * In the macOS editor only, reassigns every material on this object's and its children's renderers
 * the shader found again by its own name, via Shader.Find.
 */
using UnityEngine;

public class ReApplyShaders : MonoBehaviour
{
    private Renderer[] renderers;
    private Material[] materials;
    private string[] shaders;

    private void Awake()
    {
        renderers = GetComponentsInChildren<Renderer>();
    }

    private void Start()
    {
        if (Application.platform != RuntimePlatform.OSXEditor) return;

        foreach (var renderer in renderers)
        {
            // Renderer.materials returns per-renderer instances, so the shared materials are left
            // unchanged.
            materials = renderer.materials;
            shaders = new string[materials.Length];

            for (int i = 0; i < materials.Length; i++)
            {
                shaders[i] = materials[i].shader.name;
            }

            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].shader = Shader.Find(shaders[i]);
            }
        }
    }
}
