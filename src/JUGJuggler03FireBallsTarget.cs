/*
 * Makes a fire ball's particles and trail follow the static EnableFire flag shared by all
 * instances. Shortly after Start, Initialize caches the components and picks the trail material
 * from the equipped store item. Update then starts or stops the particles and shows or hides the
 * trail whenever they disagree with the flag.
 */
using System;
using UnityEngine;

public class JUGJuggler03FireBallsTarget : MonoBehaviour
{
    [Serializable]
    public struct MaterialItemIDPair
    {
        public Material material;
        public string itemId;
    }

    public static bool EnableFire { get; set; }

    public Material defaultMaterial;
    public MaterialItemIDPair[] materials;

    ParticleSystem cmpParticleSystem;
    TrailRenderer cmpTrailRenderer;
    bool initialized = false;

    static JUGJuggler03FireBallsTarget()
    {
        EnableFire = false;
    }

    void Start()
    {
        initialized = false;
        // Update ignores the object until Initialize sets initialized, because the components are
        // not cached before then.
        Invoke("Initialize", 0.1f);
    }

    void Initialize()
    {
        cmpParticleSystem = GetComponent<ParticleSystem>();
        cmpTrailRenderer = GetComponent<TrailRenderer>();
        cmpTrailRenderer.material = defaultMaterial;
        // The last equipped pair in array order wins. If none is equipped, defaultMaterial is
        // kept.
        foreach (var pair in materials)
        {
            if (Soomla.Store.StoreInventory.IsVirtualGoodEquipped(pair.itemId))
                cmpTrailRenderer.material = pair.material;
        }
        initialized = true;
    }

    void Update()
    {
        if (initialized)
        {
            if (EnableFire)
            {
                // These checks keep the particles from being restarted every frame.
                if (!cmpParticleSystem.isPlaying)
                {
                    cmpParticleSystem.Play();
                }

                if (!cmpTrailRenderer.enabled)
                {
                    cmpTrailRenderer.enabled = true;
                }
            }
            else if (!EnableFire)
            {
                if (cmpParticleSystem.isPlaying)
                {
                    cmpParticleSystem.Stop();
                }

                if (cmpTrailRenderer.enabled)
                {
                    cmpTrailRenderer.enabled = false;
                }
            }
        }
    }
}
