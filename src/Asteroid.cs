using UnityEngine;

public class Asteroid : MonoBehaviour
{
    [SerializeField]
    private float _speed = 5f;

    [SerializeField]
    private float _rotatespeed = 12f;

    [SerializeField]
    private float _yDownLimit = -5.8f;

    [SerializeField]
    private float _yUpLimit = 7.8f;

    [SerializeField]
    private GameObject AsteroidExplosion;

    [SerializeField]
    private SpawnManager _spawnManager;

    [SerializeField]
    private float destroyDelay = 1.3f;

    [SerializeField]
    private AudioSource explosionAudio;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //The asteroid "orbits" overhead 
        transform.Rotate(Vector3.forward * _rotatespeed * Time.deltaTime);

        // Only the lower limit is checked; _speed and _yUpLimit are not read here.
        if(transform.position.y <= _yDownLimit){
            Destroy(this.gameObject);
        }



    } //Update

    private void OnTriggerEnter2D(Collider2D other){
        //Check for Laser

        if(other.tag == "Laser"){
            // Shown before the collider and object go away, so the explosion plays during the
            // destroyDelay window.
            AsteroidExplosion.SetActive(true);
            Destroy(other.gameObject);
            explosionAudio.Play();
            // Each call starts a fresh pair of spawn coroutines; the collider removal below keeps
            // this to one call per asteroid.
            _spawnManager.StartSpawning();

            //destroy collider so a second laser can't start the spawning again
            Destroy(this.GetComponent<Collider2D>());

            // The delay keeps the explosion and audio alive; the collider is already gone, so
            // nothing can hit it meanwhile.
            Destroy(this.gameObject, destroyDelay);


        } //if

    }

} //Asteroid
