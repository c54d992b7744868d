/*
 * Controls an animal that walks a splineMove path, calls on a random timer and reacts to shots.
 * Start caches the Animation, AudioSource and splineMove components that every other method uses.
 * Apply_Damage branches on animalMode. Level-based animals lose health and, at zero, die through
 * Death, which records the kill on the active level. Any other mode fails the level on its first
 * hit. The shared isDead flag stops a dead animal from reacting again.
 */
using UnityEngine;
using SWS;

[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(splineMove))]
public class AnimalAI : MonoBehaviour
{
    public AnimalMode animalMode;

    [Header("Animation Names")]
    [Space(6)]
    public string animationIdle;
    public string animationWalk;
    public string animationRun;
    public string animationDeath;
    public string animationGetHit;
    /// <summary>
    /// Animal Sfx
    /// </summary>
    public AudioClip _animalSoundClip;
    public AudioClip deathClip;

    [Header("AI Settings")]
    public float MAX_HEALTH = 100;
    public float runSpeedAmount = 5;
    float HP = 100;
    public bool isDead;
    public Transform healthbar;

    //PRIVATE REFERENCES
    float originalSpeed;
    private ShotType deathShot;
    private Animation _animation;
    private AudioSource _audioSource;
    splineMove animalSpline;
    int pathCounter;

    void Start()
    {
        _animation = GetComponent<Animation>();
        _audioSource = GetComponent<AudioSource>();
        animalSpline = GetComponent<splineMove>();
        originalSpeed = animalSpline.speed;

        // An animation name equal to the literal text "null" marks a missing clip and skips
        // playback.
        if (animationWalk != "null")
        {
            _animation.Play(animationWalk);
        }

        if (_animalSoundClip)
        {
            // Both delays are drawn once here. The first call comes after 2–4 s, then repeats at a
            // fixed interval between clip length + 5 s and clip length + 10 s; a 3 s clip, for
            // example, repeats every 8–13 s.
            InvokeRepeating("PlayAnimalSound", UnityEngine.Random.Range(2f, 4f), UnityEngine.Random.Range(_animalSoundClip.length + 5, _animalSoundClip.length + 10));
        }

        HP = MAX_HEALTH;
    }

    /// <summary>
    /// Applies the damage on the enemy.. Overload this function on child class if you want some different behaviour
    /// </summary>
    public void Apply_Damage(float damageAmount, ShotType shot = ShotType.BodyShot)
    {
        // Only level-based animals take damage and count as kills; the first hit on another animal fails
        // the level at once.
        if(animalMode == AnimalMode.Level_Based)
        {
            Debug.Log("Level based animal killed");
            // Health is clamped at zero, and the bar's x scale is the fraction left. With
            // MAX_HEALTH 100, two 30-point hits leave HP 40 and scale.x 0.4, while a 150-point hit
            // gives 0 and triggers Death.
            HP -= damageAmount;
            HP = HP < 0 ? 0 : HP;

            Vector3 _scale = healthbar.localScale;
            _scale.x = HP / MAX_HEALTH;
            Debug.Log(HP/MAX_HEALTH);
            Debug.Log(_scale);
            healthbar.localScale = _scale;
            // isDead lets Death run once; later hits still rescale the bar but trigger nothing
            // else.
            if (HP <= 0 && !isDead)
            {

                Death(shot);

            }
            else if(!isDead)
            {
                Get_Hit();
            }
        }
        else if (!isDead)
        {
            Debug.Log("jungle animal killed");
            CancelInvoke("PlayAnimalSound");
            if (animationDeath != "null")
            {
                _animation.CrossFade(animationDeath);
            }
            // Setting isDead here means further hits skip this branch, so OnLevelFailed fires only
            // once.
            isDead = true;
            animalSpline.Stop();
            _EventManager.OnLevelFailed();
        }
        

        
    }

    private void Death(ShotType shot)
    {
        Debug.Log("Death called");

        CancelInvoke("PlayAnimalSound");
        deathShot = shot;
        isDead = true;
        // Disabling every child collider stops the body from taking further hits or collisions.
        var _colliders = GetComponentsInChildren<Collider>();
        foreach (var item in _colliders)
        {
            item.enabled = false;
        }

        //Update user statistics
        if (shot == ShotType.HeadShot)
        {
            ControllerManager.instance.fpsPlayer.GetComponent<FPSPlayer>().headShots++;
        }
        else if (shot == ShotType.LungShot)
        {
            ControllerManager.instance.fpsPlayer.GetComponent<FPSPlayer>().lungShots++;
        }

        if (deathClip)
        {
            _audioSource.PlayOneShot(deathClip);
        }

        if (animationDeath != "null")
        {
            _animation.CrossFade(animationDeath);
        }
        animalSpline.Stop();

        Level active_level = LevelManager_ViewPresenter.Instance._active_Level;
        // The kill is counted before Update_Level_Objectives runs, so the objective check sees
        // this death.
        active_level.animalsKilled++;

        active_level.Update_Level_Objectives();
    }

    private void Get_Hit()
    {
        Debug.Log("GetHit called on : " + gameObject.name);
        if (!isDead)
        {
            if (animationRun != "null")
            { 
                _animation.CrossFade(animationRun);
                animalSpline.ChangeSpeed(runSpeedAmount);
            }
        }



    }

    /// <summary>
    /// This method is called from other methods only
    /// </summary>
    private void PlayAnimalSound()
    {
        if (_animalSoundClip)
        {
            _audioSource.PlayOneShot(_animalSoundClip);
        }
    }

    //Supporting functions
    public void Play_Idle_Animation()
    {
        if (!isDead)
        {
            if(animationIdle != "null")
            {
                _animation.CrossFade(animationIdle);

                // Pause(0) halts path movement. After a random 4–6 s, Play_WalkingAnimation
                // resumes it unless the animal has died in the meantime.
                animalSpline.Pause(0);
                Invoke("Play_WalkingAnimation", UnityEngine.Random.Range(4f, 6f));
            }
        }
        
    }
    private void Play_WalkingAnimation()
    {
        if (!isDead)
        {

            if(animationWalk != "null")
            {
                // Restoring originalSpeed also cancels any run speed set by Get_Hit or Shot_Fired.
                animalSpline.ChangeSpeed(originalSpeed);
                _animation.CrossFade(animationWalk);
                animalSpline.Resume();
            }
        }
    }
    public void Shot_Fired()
    {
        if (!isDead)
        {
            Debug.Log(gameObject.name + " -- shot fired .. cross fading run animation");
            // Any shot fired makes a living animal flee at runSpeedAmount, whether or not it was
            // hit.
            _animation.CrossFade(animationRun);
            animalSpline.ChangeSpeed(runSpeedAmount);
        }
    }
}
