/*
 * Plays background music and sound effects through one persistent manager that owns three
 * AudioSources: one looping music source and two effect sources. Clips are loaded by name from
 * Resources under Sound/BGM or Sound/SFX on first request and cached with their volume in two
 * dictionaries; effects also store a routing number. The Instance getter builds the object tree
 * and Awake wires it up, so every instance method relies on Awake having run. The bgmOff and
 * sfxOff flags, toggled by the Start/Stop pairs, gate playback.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {
    /// <summary>
    /// When true, PlaySFX returns before loading or playing anything; SFXStop sets it and SFXStart
    /// clears it.
    /// </summary>
    public bool sfxOff = false;
    /// <summary>
    /// When true, PlayBGM still assigns clip and volume but does not play, and the pause and stop
    /// calls do nothing; BGMStart clears it and replays the assigned clip.
    /// </summary>
    public bool bgmOff = false;
    /// <summary>
    /// Set by the first Awake to run; any later manager destroys itself.
    /// </summary>
    static AudioManager sInstance;

    /// <summary>
    /// Assignable in the Inspector, but the first Awake overwrites all three with the sources found
    /// under, or created as, the named children. sfxSource takes effects routed as 1 and sfxSource2
    /// those routed as 2.
    /// </summary>
    public AudioSource sfxSource, sfxSource2, bgmSource;

    /// <summary>
    /// Keyed by the name passed to ReadySFX or PlaySFX, which is also the file name under
    /// Resources/Sound/SFX; entries are never removed.
    /// </summary>
    Dictionary<string, Audio> sfxMap;
    Dictionary<string, Audio> bgmMap;

    /// <summary>
    /// Unity's overloaded null check also treats a destroyed manager as null, so a fresh one is
    /// built in that case.
    /// </summary>
    public static AudioManager Instance {
        get {
            if (sInstance == null) {
                // Create new AudioManager.

                GameObject bgObject = new GameObject("_AudioMananger");
                GameObject sfxObject = new GameObject("_SFXSource");
                GameObject sfxObject2 = new GameObject("_SFXSource2");
                GameObject bgmObject = new GameObject("_BGMSource");

                // The children must carry these exact names, because Awake looks them up with
                // transform.Find.
                sfxObject.transform.SetParent(bgObject.transform);
                sfxObject2.transform.SetParent(bgObject.transform);
                bgmObject.transform.SetParent(bgObject.transform);

                AudioSource sfx = sfxObject.AddComponent<AudioSource>();
                AudioSource sfx2 = sfxObject2.AddComponent<AudioSource>();
                AudioSource bgm = bgmObject.AddComponent<AudioSource>();
                sfx.playOnAwake = false;
                sfx2.playOnAwake = false;
                bgm.playOnAwake = false;
                bgm.loop = true;

                // AddComponent runs Awake immediately, which sets sInstance and picks up the three
                // children above, so the return below is non-null.
                bgObject.AddComponent<AudioManager>();
            }
            return sInstance;
        }
    }

    void Awake() {
        if (sInstance == null) {
            // SetSingleton.
            sInstance = this;
            DontDestroyOnLoad(gameObject);

            // Search Structure.
            Transform sfxObject = transform.Find("_SFXSource");
            Transform sfxObject2 = transform.Find("_SFXSource2");
            Transform bgmObject = transform.Find("_BGMSource");

            // A manager placed in a scene without these children gets them created here, with the
            // same settings the Instance getter uses.
            if (sfxObject == null) {
                // Create Source.
                GameObject newSfx = new GameObject("_SFXSource");
                newSfx.transform.SetParent(transform);
                sfxSource = newSfx.AddComponent<AudioSource>();
                sfxSource.playOnAwake = false;
            }
            else {
                // Set Source.
                sfxSource = sfxObject.GetComponent<AudioSource>();
                sfxSource.playOnAwake = false;
            }

            if (sfxObject2 == null) {
                GameObject newSfx2 = new GameObject("_SFXSource2");
                newSfx2.transform.SetParent(transform);
                sfxSource2 = newSfx2.AddComponent<AudioSource>();
                sfxSource2.playOnAwake = false;
            }
            else {
                // Set Source.
                sfxSource2 = sfxObject2.GetComponent<AudioSource>();
                sfxSource2.playOnAwake = false;
            }
            if (bgmObject == null) {
                GameObject newBgm = new GameObject("_BGMSource");
                newBgm.transform.SetParent(transform);
                bgmSource = newBgm.AddComponent<AudioSource>();
                bgmSource.playOnAwake = false;
                bgmSource.loop = true;
            }
            else {
                bgmSource = bgmObject.GetComponent<AudioSource>();
                bgmSource.playOnAwake = false;
                bgmSource.loop = true;
            }

            // Unity priority runs from 0 (most important) to 256, so music at 0 is the last source
            // dropped when voices run out and sfxSource2 at 128 is the first. These values are
            // unrelated to the 1/2 routing number stored in Audio.
            sfxSource2.priority = 128;
            sfxSource.priority = 10;
            bgmSource.priority = 0;

            // Create Dictionaries.
            sfxMap = new Dictionary<string, Audio>();
            bgmMap = new Dictionary<string, Audio>();

            // Must come after the dictionaries are created, because ReadySFX adds to sfxMap.
            LoadSound();
        }
        else {
            // A second manager, for example from reloading a scene that contains one, removes its
            // whole object so only sInstance remains.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Returns true only when a clip is newly loaded and cached. An already cached name or a
    /// missing resource returns false, so the volume argument only counts the first time a name is
    /// readied.
    /// </summary>
    public bool ReadyBGM(string name, float volume = 1) {
        if (!bgmMap.ContainsKey(name)) {
            AudioClip findClip = Resources.Load<AudioClip>("Sound/BGM/" + name);
            if (findClip != null) {
                Audio newAudio = default(Audio);
                newAudio.clip = findClip;
                newAudio.volume = volume;
                bgmMap.Add(name, newAudio);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Caches the same way ReadyBGM does. priority selects the source in PlaySFX: 1 for sfxSource,
    /// 2 for sfxSource2; any other value is stored, but PlaySFX then plays nothing for it.
    /// </summary>
    public bool ReadySFX(string name, float volume = 1, int priority = 2) {
        if (!sfxMap.ContainsKey(name)) {
            AudioClip findClip = Resources.Load<AudioClip>("Sound/SFX/" + name);
            // Find Clip.

            if (findClip != null) {
                // Create Audio.
                Audio newAudio = default(Audio);
                newAudio.clip = findClip;
                newAudio.volume = volume;
                newAudio.priority = priority;

                // Add Audio.
                sfxMap.Add(name, newAudio);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Clip and volume are assigned before the bgmOff check so that BGMStart can later play the
    /// requested track. A name with no matching resource leaves the current clip unchanged.
    /// </summary>
    public void PlayBGM(string name) {
        if (!bgmMap.ContainsKey(name)) // Ready Audio.
        {
            if (ReadyBGM(name)) {
                bgmSource.clip = bgmMap[name].clip;
                bgmSource.volume = bgmMap[name].volume;
                if (bgmOff)
                    return;
                bgmSource.Play();
            }
        }
        else // Play Audio.
        {
            bgmSource.clip = bgmMap[name].clip;
            bgmSource.volume = bgmMap[name].volume;
            if (bgmOff)
                return;
            bgmSource.Play();
        }
    }
    /// <summary>
    /// The volume applies to this playback only; the cached volume stays as it was first readied.
    /// </summary>
    public void PlayBGM(string name, float volume) {
        if (!bgmMap.ContainsKey(name)) // Ready Audio.
        {
            if (ReadyBGM(name)) {
                bgmSource.clip = bgmMap[name].clip;
                bgmSource.volume = volume;
                if (bgmOff)
                    return;
                bgmSource.Play();
            }
        }
        else // Play Audio.
        {
            bgmSource.clip = bgmMap[name].clip;
            bgmSource.volume = volume;
            if (bgmOff)
                return;
            bgmSource.Play();
        }
    }
    public void PlaySFX(string name) {

        // Checked before loading, so effects requested while muted are not cached yet.
        if (sfxOff) return;

        if (!sfxMap.ContainsKey(name)) // Ready Audio.
        {
            // Names first loaded here get the default routing 2 and play on sfxSource2.
            if (ReadySFX(name)) {
                switch (sfxMap[name].priority) {
                    case 1:
                    // PlayOneShot lets several clips overlap on the same source instead of
                    // replacing its clip.
                    sfxSource.PlayOneShot(sfxMap[name].clip, sfxMap[name].volume);
                        break;
                    case 2:
                    sfxSource2.PlayOneShot(sfxMap[name].clip, sfxMap[name].volume);
                        break;
                }
            }
        }
        else // Play Audio.
        {
            switch (sfxMap[name].priority) {
                case 1:
                    sfxSource.PlayOneShot(sfxMap[name].clip, sfxMap[name].volume);
                    break;
                case 2:
                    sfxSource2.PlayOneShot(sfxMap[name].clip, sfxMap[name].volume);
                    break;
            }
        }
    }

    public void PauseBGM() {
        if (bgmOff)
            return;
        if (bgmSource.isPlaying) {
            bgmSource.Pause();
        }
    }
    public void UnPauseBGM() {
        if (bgmOff)
            return;
        if (bgmSource.isPlaying == false) {
            bgmSource.UnPause();
        }
    }

    /// <summary>
    /// Stops only when the cached clip for name is the one currently assigned, so naming a track
    /// that has already been replaced leaves the new one playing.
    /// </summary>
    public void StopBGM(string name) {
        if (bgmOff)
            return;
        if (bgmMap.ContainsKey(name)) {
            if (bgmSource.clip == bgmMap[name].clip) {
                if (bgmSource.isPlaying) {
                    bgmSource.Stop();
                }
            }
        }
    }
    public void StopBGM() {

        if (bgmOff)
            return;
        if (bgmSource.isPlaying) {
            bgmSource.Stop();
        }
    }

    public void BGMStop() {
        bgmSource.Stop();
        bgmOff = true;
    }

    public void SFXStop() {
        sfxSource.Stop();
        sfxOff = true;
    }

    /// <summary>
    /// Play restarts the assigned clip from its beginning rather than resuming it.
    /// </summary>
    public void BGMStart() {
        if (bgmSource.clip != null) {
            bgmSource.Play();
        }
        bgmOff = false;
    }

    public void SFXStart() {
        sfxOff = false;
    }

    /// <summary>
    /// Called once from Awake to cache effects ahead of use; names with no file under
    /// Resources/Sound/SFX are skipped because ReadySFX returns false. Only player_lightning is
    /// routed 1, to sfxSource.
    /// </summary>
    void LoadSound() {

        ReadySFX("building_down", 0.5f, 2);
        ReadySFX("fireworks_bomb1", 1f, 2);
        ReadySFX("fireworks_bomb2", 1f, 2);
        ReadySFX("fireworks_bomb3", 1f, 2);
        ReadySFX("fireworks_bomb4", 1f, 2);
        ReadySFX("fireworks_ready", 1f, 2);
        ReadySFX("forest_mushroom_hit", 1f, 2);
        ReadySFX("player_critical3", 1f, 2);
        ReadySFX("magic_bomb", 1f, 2);
        ReadySFX("player_hit", 1f, 2);
        ReadySFX("player_jump", 1f, 2);
        ReadySFX("player_land", 1f, 2);
        ReadySFX("player_lightning", 1f, 1);
        ReadySFX("player_move", 1f, 2);
        ReadySFX("player_shield", 0.5f, 2);
        ReadySFX("player_skill_active", 1f, 2);

        ReadySFX("player_skill_left", 1f, 2);
        ReadySFX("player_skill_thunder", 0.7f, 2);
        ReadySFX("player_skill_thunder_bomb", 1f, 2);

        ReadySFX("player_weapon1", 0.3f, 2);
        ReadySFX("player_weapon2", 0.3f, 2);


        ReadySFX("poison_explosion", 1f, 2);
        ReadySFX("slime_break", 1f, 2);
        ReadySFX("slime_hit1", 1f, 2);
        ReadySFX("slime_hit2", 1f, 2);
        ReadySFX("slime_hit3", 1f, 2);
        ReadySFX("stage_iron_hit", 1f, 2);
        ReadySFX("tiger", 1f, 2);
        ReadySFX("wood_break1", 1f, 2);
        ReadySFX("wood_hit1", 1f, 2);
        ReadySFX("ui_box_itemout01", 1f, 2);
        ReadySFX("ui_box_itemout02", 1f, 2);
        ReadySFX("ui_card_select", 1f, 2);
        ReadySFX("ui_click", 1f, 2);
        ReadySFX("ui_equip", 1f, 2);
        ReadySFX("ui_equipment_upgrade", 1f, 2);
        ReadySFX("ui_gamestart", 1f, 2);
        ReadySFX("ui_inapp_buy", 1f, 2);
        ReadySFX("ui_money_increase", 1f, 2);
        ReadySFX("ui_payment_cost", 1f, 2);
        ReadySFX("ui_menu_move", 1f, 2);
        ReadySFX("ui_popup_close", 1f, 2);
        ReadySFX("ui_slot_change", 1f, 2);

    }

    /// <summary>
    /// Goes through Instance, so it creates the manager if none exists yet.
    /// </summary>
    public static void PlayButtonClick() {
        Instance.PlaySFX("ui_click");
    }

}
