/*
 * Drives one spawned crystal: it picks an idle animation, plays a random spawn sound on its first
 * frame, and on click reports its type to gameMode_crystals through pickCrystal and
 * pickCrystalCount. After 3 seconds it plays a fade animation, refuses clicks from 3.3 seconds and
 * destroys itself after 4 seconds, or at once when the round reaches mode 3.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class gameMode_crystals_obj : MonoBehaviour
{
    public AudioClip audio1;

    public AudioClip audio2;

    public AudioClip audio3;

    public AudioClip audio4;

    public AudioClip audio5;

    private float timeLife;

    /// <summary>
    /// Once true, clicks are ignored, so a crystal can be picked only once.
    /// </summary>
    private bool fade;

    private GameObject FX;

    private bool startOnce = true;

    public virtual void Start()
    {
        // The int Range excludes 4, so animIndex is 0..3 and each idle animation has an even chance.
        int animIndex = UnityEngine.Random.Range(0, 4);
        if (animIndex < 2)
        {
            animation.Play("crystal_anim1");
        }
        else if (animIndex >= 2)
        {
            animation.Play("crystal_anim2");
        }
    }

    public virtual void bornFX(string FXPath)
    {
        FX = (GameObject)Resources.Load(RuntimeServices.op_Addition("house_location/", FXPath));
        // Placed at z 190, 10 units closer than the crystals at z 200.
        UnityEngine.Object.Instantiate(FX, new Vector3(base.transform.position.x, base.transform.position.y, 190f), Quaternion.Euler(0f, 0f, 0f));
    }

    public virtual void OnMouseDown()
    {
        if (fade)
        {
            return;
        }
        gameMode_crystals.pickCrystalCount++;
        // Only the renderer is hidden; the object lives on until its timer or mode 3 destroys it.
        renderer.enabled = false;
        SoundPlay(audio1, 1f);
        // The texture name decides the type; any other name still counts the pick but sets no
        // points.
        if (this.renderer.material.mainTexture.name == "crystal01")
        {
            gameMode_crystals.pickCrystal = 1;
            bornFX("crystalPickUp01");
        }
        else if (this.renderer.material.mainTexture.name == "crystal02")
        {
            gameMode_crystals.pickCrystal = 2;
            bornFX("crystalPickUp02");
        }
        else if (this.renderer.material.mainTexture.name == "crystal03")
        {
            gameMode_crystals.pickCrystal = 3;
            bornFX("crystalPickUp03");
        }
        fade = true;
    }

    public virtual void SoundPlay(AudioClip clip, float volumeScale)
    {
        audio.clip = clip;
        // optionsSound is a percentage. For example, 80 gives a volume of 0.8 × volumeScale.
        audio.volume = window_options.optionsSound * 0.01f * volumeScale;
        audio.Play();
    }

    public virtual void bornSound()
    {
        if (startOnce)
        {
            // The cast truncates 1 to 4.3 into 1 to 4; 4 comes only from 4.0 to 4.3, about 9
            // percent of draws.
            int soundIndex = (int)UnityEngine.Random.Range(1f, 4.3f);
            if (soundIndex == 1)
            {
                SoundPlay(audio2, 1f);
            }
            else if (soundIndex == 2)
            {
                SoundPlay(audio3, 1f);
            }
            else if (soundIndex == 3)
            {
                SoundPlay(audio4, 1f);
            }
            else if (soundIndex == 4)
            {
                SoundPlay(audio5, 1f);
            }
            startOnce = false;
        }
    }

    public virtual void Update()
    {
        timeLife += Time.deltaTime;
        // Life timeline: fade animation from 3 to 3.3 seconds, clicks blocked until 4, then
        // destroyed.
        if (!(timeLife <= 3f) && !(timeLife >= 3.3f))
        {
            animation.Play("crystal_anim_fade");
        }
        else if (!(timeLife <= 3.3f) && timeLife <= 4f)
        {
            fade = true;
        }
        else if (!(timeLife <= 4f))
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        if (gameMode_crystals.gameModeCrystals == 3)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        bornSound();
    }
}
