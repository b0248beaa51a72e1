using UnityEngine;

public class MusicController : MonoBehaviour
{
    public AudioClip[] Song;
    public int SongNumber;

    AudioSource SourceSong;

    // Start is called before the first frame update
    void Start()
    {
        SourceSong = GetComponent<AudioSource>();
        // The int overload excludes the upper bound, so any index from 0 to Length-1 is valid; an
        // empty array makes the next line throw.
        SongNumber = Random.Range(0, Song.Length);
        SourceSong.clip = Song[SongNumber];
        SourceSong.loop = true;
        SourceSong.volume = PlayerPrefs.GetFloat("MainMusic");
        SourceSong.Play();
        SourceSong.dopplerLevel = .0f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
