/*
 * Plays and stops the particle systems for cards, the ball, ball hits and characters, and turns
 * motion blur on or off through the in-game manager's AmplifyMotionEffect. Each of the four groups
 * keeps one selected particle system. An overload that takes an enum value picks that group's
 * entry from its inspector array by the enum's integer value. The parameterless overload, or a
 * delayed Invoke, then activates and plays whatever is selected, and the Stop methods stop and
 * hide it. PlayBallHit turns a move's image name into a mix of these calls, each with its own
 * delay.
 */
using UnityEngine;

public class EffectManager : FootballBehaviour 
{
    /// <summary>
    /// Indexed by the integer value of CardEffects, so the inspector order must follow the enum
    /// order; a value past the end throws IndexOutOfRangeException.
    /// </summary>
    public ParticleSystem[] CardParticles;

    /// <summary>
    /// Same indexing rule as CardParticles, with entries in BallEffects order.
    /// </summary>
    public ParticleSystem[] BallParticles;

    /// <summary>
    /// Entries follow BallHitEffects order.
    /// </summary>
    public ParticleSystem[] BallHitParticles;

    /// <summary>
    /// Entries follow CharacterEffects order.
    /// </summary>
    public ParticleSystem[] CharacterParticles;

    /// <summary>
    /// Last selected card system; it stays null until a card overload runs, and StopCardEffect
    /// returns early while it is null.
    /// </summary>
    private ParticleSystem mSelectedCardParticle;

    public IngameManager IngameManager { get; set; }

    /// <summary>
    /// Each selection replaces the previous one, so StopBallEffect and StopBallHitEffect only reach
    /// the latest chosen system.
    /// </summary>
    private ParticleSystem mSelectedBallParticle;
    private ParticleSystem mSelectedBallHitParticle;

    private ParticleSystem mSelectedCharParticle;

    /// <summary>
    /// Must run before ActivateMotionBlur or StopBallEffect, which both go through IngameManager.
    /// </summary>
    public void Initialize(IngameManager ingameManager)
    {
        IngameManager = ingameManager;
    }

    public void ActivateMotionBlur(bool isActive)
    {
        // MotionScale is 4 when active and 0 when off; StopBallEffect also calls this with false,
        // so stopping the ball trail turns the blur off.
        IngameManager.AmplifyMotionEffect.MotionScale = (isActive)?4:0;
    }

    /// <summary>
    /// Has no parameters so Invoke can call it by name after a delay; it plays the card system
    /// selected earlier by PlayCardEffect(effect) or PlayCardEffectWithDelay.
    /// </summary>
    public void PlayCardEffect()
    {
       
        mSelectedCardParticle.gameObject.SetActive(true);
        mSelectedCardParticle.Play();
    }

    public void PlayCardEffect(CardEffects effect)
    {
        mSelectedCardParticle = CardParticles[(int)effect];
        mSelectedCardParticle.gameObject.SetActive(true);
        mSelectedCardParticle.Play();
    }

    public void PlayCardEffectWithDelay(CardEffects effect, float delay)
    {
        mSelectedCardParticle = CardParticles[(int)effect];
        // The selection is made now but playback waits for the timer. If another selection comes
        // within the delay, both pending calls play the newer system. The string must keep
        // matching the parameterless method's name.
        Invoke("PlayCardEffect",delay);
    }

    public void StopCardEffect()
    {
        // Covers a Stop that comes before any card was selected; otherwise emission stops and the
        // object is hidden.
        if (mSelectedCardParticle == null)
        {
            return;
        }

        mSelectedCardParticle.Stop();
        mSelectedCardParticle.gameObject.SetActive(false);
    }

    public void PlayBallEffect()
    {
        mSelectedBallParticle.gameObject.SetActive(true);
        mSelectedBallParticle.Play();
    }

    public void PlayBallEffect(BallEffects effect)
    {
        mSelectedBallParticle = BallParticles[(int)effect];
        // Selects the system, then reuses the parameterless overload that the delayed variant also
        // calls.
        PlayBallEffect();
    }

    public void PlayBallHitEffect()
    {
        mSelectedBallHitParticle.gameObject.SetActive(true);
        mSelectedBallHitParticle.Play();
    }

    public void PlayBallHitEffect(BallHitEffects effect)
    {
        mSelectedBallHitParticle = BallHitParticles[(int)effect];
        PlayBallHitEffect();
    }

    public void PlayBallEffectWithDelay(BallEffects effect, float delay)
    {
        mSelectedBallParticle = BallParticles[(int)effect];
        Invoke("PlayBallEffect", delay);
    }

    public void PlayBallHitEffectWithDelay(BallHitEffects effect, float delay)
    {
        mSelectedBallHitParticle = BallHitParticles[(int)effect];
        // Same rule as the card version: a pending Invoke plays whichever hit system is selected
        // when it fires, not the one chosen for that call.
        Invoke("PlayBallHitEffect", delay);
    }

    public void StopBallEffect()
    {
        if (mSelectedBallParticle == null)
        {
            return;
        }

        mSelectedBallParticle.Stop();
        mSelectedBallParticle.gameObject.SetActive(false);
        // Stopping the ball trail also clears motion blur, so the blur cannot outlast the trail.
        ActivateMotionBlur(false);
    }

    public void StopBallHitEffect()
    {
        if (mSelectedBallHitParticle == null)
        {
            return;
        }

        mSelectedBallHitParticle.Stop();
        mSelectedBallHitParticle.gameObject.SetActive(false);
    }

    public void PlayCharacterEffect()
    {
        mSelectedCharParticle.gameObject.SetActive(true);
        mSelectedCharParticle.Play();
    }

    public void PlayCharacterEffect(CharacterEffects effect)
    {
        mSelectedCharParticle = CharacterParticles[(int)effect];
        mSelectedCharParticle.gameObject.SetActive(true);
        // Stop before Play makes a system that is already playing begin a new cycle instead of
        // carrying on.
        mSelectedCharParticle.Stop();
        mSelectedCharParticle.Play();
    }

    public void PlayCharacterEffectWithDelay(CharacterEffects effect, float delay)
    {
        mSelectedCharParticle = CharacterParticles[(int)effect];
        // Like the other delayed variants, this selects now and plays by name when the timer
        // fires.
        Invoke("PlayCharacterEffect",delay);
    }

    public void StopCharacterEffect()
    {
        if (mSelectedCharParticle == null)
        {
            return;
        }

        mSelectedCharParticle.Stop();
        mSelectedCharParticle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Matches the exact image name. The prefix picks the effect group: std_ uses Standard, hizli_
    /// Speedy, girl_ Girl and guclu_ Stronger. In most branches the ball trail starts at once while
    /// the hit waits the given seconds; for example, std_calim_rainbow plays StandardFire now and
    /// StandardHit 0.4 s later. A name with no branch plays nothing.
    /// </summary>
    public void PlayBallHit(string imageName)
    {
        if (imageName == "std_sut_simsek")
        {
             // Each of the four *_sut_simsek names uses its group's Simsek hit variant after 0.2
             // s.
             PlayBallHitEffectWithDelay(BallHitEffects.StandardHitSimsek, 0.2f);
             PlayBallEffect(BallEffects.StandardFire);
        }
        else if (imageName == "std_sut_kendi_topuna")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StandardHit, 0.1f); 
            PlayBallEffect(BallEffects.StandardFire);
        }
        else if (imageName == "std_calim_tazi")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StandardHit, 0.3f);   
            PlayBallEffect(BallEffects.StandardFire);
        }
        else if (imageName == "std_calim_bacak_arasi")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StandardHit, 0.3f); 
            PlayBallEffect(BallEffects.StandardFire);
        }
        else if (imageName == "std_calim_rainbow")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StandardHit, 0.4f); 
            PlayBallEffect(BallEffects.StandardFire);
        }
        else if (imageName == "std_orta_rovasata")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StandardHit, 0.3f); 
            PlayBallEffect(BallEffects.StandardFire);
        }
        else if (imageName == "std_orta_kafa")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StandardHit, 0.3f);
            PlayBallEffect(BallEffects.StandardFire);
        }
        else if (imageName == "std_orta_pervane")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StandardHit, 0.3f);  
            PlayBallEffect(BallEffects.StandardFire);
        }
        else if (imageName == "std_orta_solucan")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StandardHit, 0.3f);
            PlayBallEffect(BallEffects.StandardFire);
        }
        else if (imageName == "hizli_calim_flashman")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHit, 0.1f);
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "hizli_calim_tornado")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHit, 0.3f);
            // Tornado moves also start a character effect at once; this happens for
            // hizli_calim_tornado, hizli_sut_tornado, girl_calim_balerin and
            // guclu_orta_tornado_kafa.
            PlayCharacterEffect(CharacterEffects.SpeedyTornado);
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "hizli_calim_cevresinde_don")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHit, 0.3f); 
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "hizli_sut_simsek")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHitSimsek, 0.2f);  
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "hizli_calim_bumerang")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHit, 0.3f);   
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "hizli_sut_tornado")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHit, 0.3f);
            PlayCharacterEffect(CharacterEffects.SpeedyTornado);
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "hizli_sut_cift_tekme")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHit, 0.3f); 
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "hizli_orta_rovasata")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHit, 0.3f); 
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "hizli_orta_bisiklet")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHit, 0.3f);  
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "hizli_orta_elustu")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.SpeedyHit, 0.3f);  
            PlayBallEffect(BallEffects.SpeedyFire);
        }
        else if (imageName == "girl_calim_flashgirl")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.1f);
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_calim_bumerang")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.1f); 
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_calim_balerin")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.2f);
            PlayCharacterEffect(CharacterEffects.GirlTornado);
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_calim_havada_takla")
        {
            // The only branch whose hit effect plays with no delay.
            PlayBallHitEffect(BallHitEffects.GirlHit); 
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_sut_simsek")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHitSimsek, 0.2f); 
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_sut_kafa")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.3f);  
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_sut_vole")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.3f);  
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_sut_ters_takla")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.3f);   
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_orta_rovasata")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.3f); 
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_orta_kafa")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.3f);  
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_orta_vole")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.3f);   
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "girl_orta_parenda")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.GirlHit, 0.3f);  
            PlayBallEffect(BallEffects.GirlFire);
        }
        else if (imageName == "guclu_calim_dev_kosusu")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHit, 0.4f);
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if (imageName == "guclu_calim_asirtma")
        {
            // The shortest delay in the table, 0.05 s.
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHit, 0.05f);  
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if (imageName == "guclu_calim_demir_yumruk")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHit, 0.3f);  
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if(imageName == "guclu_calim_topa_bas")
        {
            // This move plays the card smoke after the delay in place of a ball-hit effect, so the
            // selected ball-hit system is left unchanged.
            PlayCardEffectWithDelay(CardEffects.StrongerSmoke, 0.3f);
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if (imageName == "guclu_sut_simsek")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHitSimsek, 0.2f);  
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if (imageName == "guclu_sut_vole")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHit, 0.3f);  
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if (imageName == "guclu_sut_yeralti")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHit, 0.3f);
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if (imageName == "guclu_orta_sut")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHit, 0.3f);
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if (imageName == "guclu_orta_kafa")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHit, 0.3f);   
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if (imageName == "guclu_orta_vole")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHit, 0.3f);  
            PlayBallEffect(BallEffects.StrongerFire);
        }
        else if (imageName == "guclu_orta_tornado_kafa")
        {
            PlayBallHitEffectWithDelay(BallHitEffects.StrongerHit, 0.3f);  
            PlayCharacterEffect(CharacterEffects.StrongerTornado);
            PlayBallEffect(BallEffects.StrongerFire);
        }
    }
}
