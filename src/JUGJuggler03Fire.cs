/*
 * Builds and drives the fire-breath particle effect at firePosition, along with its sound. Half a
 * second after Awake, Initialize picks the particle prefab from the equipped store item,
 * instantiates it under firePosition, and leaves it stopped with its collider off. The public
 * methods then start or stop the fire and turn the collider on or off.
 */
using System;
using Soomla.Store;
using UnityEngine;

public class JUGJuggler03Fire : MonoBehaviour
{
    [Serializable]
    public struct ParticleItemIDPair
    {
        public ParticleSystem particlePrefab;
        public string itemId;
    }

    public Transform firePosition;
    public ParticleSystem defaultParticlePrefab;
    public ParticleItemIDPair[] particlesPrefabs;

    ParticleSystem fireParticleSystem;
    PlaySoundResult fireBreathSound = null;

    void Awake()
    {
        Invoke("Initialize", 0.5f);
    }

    void Initialize()
    {
        ParticleSystem particlePrefab = defaultParticlePrefab;
        // Each equipped pair overwrites the choice, so the last equipped pair in array order wins.
        // If none is equipped, the default is kept.
        foreach (var pair in particlesPrefabs)
        {
            if (StoreInventory.IsVirtualGoodEquipped(pair.itemId))
            {
                particlePrefab = pair.particlePrefab;
            }
        }
        // Until this line runs, fireParticleSystem is null and the public methods throw.
        fireParticleSystem = Instantiate(particlePrefab) as ParticleSystem;
        fireParticleSystem.transform.SetParent(firePosition);
        fireParticleSystem.transform.localPosition = Vector3.zero;
        fireParticleSystem.transform.localRotation = Quaternion.identity;
        DeactivateFire();
        DeactivateUserFireCollider();
    }

    public void ActivateFire()
    {
        fireParticleSystem.Play();
        MasterAudio.PlaySound3DAtTransform("FireBreath", transform);
    }

    public void DeactivateFire()
    {
        fireParticleSystem.Stop();
        MasterAudio.FadeOutSoundGroupOfTransform(transform, "FireBreath", 1f);
    }

    public void ActivateUserFireCollider()
    {
        fireParticleSystem.collider.enabled = true;
    }

    public void DeactivateUserFireCollider()
    {
        fireParticleSystem.collider.enabled = false;
    }
}
