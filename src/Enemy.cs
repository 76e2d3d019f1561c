using UnityEngine;

public class Enemy : MonoBehaviour
{
    //Serialize used to show a private data type in the editor
    [SerializeField]
    private float _speed = 4.0f;

    private float _yUpLimit = 6.9f;
    private float _yDownLimit = -5.4f;
    private float _xRBound = 9.0f;
    private float _xLBound = -9.0f;

    [SerializeField]
    private float destroyDelay = 1.8f;

    [SerializeField]
    private GameObject playerRef;

    [SerializeField]
    private Player playerScriptRef;

    [SerializeField]
    private GameObject explosionAudioGameObj;

    [SerializeField]
    private AudioSource explosionAudioRef;


    /// <summary>
    /// Runs in Awake so the random top-edge position is set before the first frame renders at the
    /// prefab's own spot.
    /// </summary>
    void Awake(){
    //Get the player by tag
        playerRef = GameObject.FindGameObjectWithTag("Player");

        // Throws if no object is tagged "Player", since playerRef would be null before the check
        // below.
        playerScriptRef = playerRef.GetComponent<Player>();

        explosionAudioGameObj = GameObject.Find("ExplosionAudio");

        if (playerScriptRef == null){
            Debug.LogError("Player Script Reference missing FROM Enemy Script.");
        }

        if(explosionAudioGameObj == null){
            Debug.LogError("Explosion Audio Referen IN Enemy Script is NULL");
        }

        // Random.Range with floats includes both ends, so the enemy can appear exactly at -9 or 9.
        float xSpawnPos = Random.Range(_xLBound, _xRBound);

        transform.position = new Vector3(xSpawnPos, _yUpLimit, 0);
    }

// Start is called before the first frame update
    void Start()
    {
       // Depends on the lookup in Awake; a missing ExplosionAudio object throws here, past the
       // logged error.
       explosionAudioRef = explosionAudioGameObj.gameObject.GetComponent<AudioSource>();
        
        if(explosionAudioRef == null){
            Debug.LogError("Explosion Audio is NULL IN Enemy Script");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Moves in local space, so a rotated enemy would drift along its own down axis.
        transform.Translate(_speed * Time.deltaTime * Vector3.down);

        //if position on the y-axis is less than the neg limit, then jump back up to top of screen on x-axis
        if (transform.position.y <= _yDownLimit){
            //Random generation of x axis spawns
            float xAxSpawn = Random.Range(_xLBound, _xRBound);
            //teleport play back to the top of the screen 
            transform.position = new Vector3(xAxSpawn, _yUpLimit, 0);
        }

    }//Update

    /// <summary>
    /// A player hit and a laser hit are separate ifs; after either, the removed collider stops any
    /// further trigger.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other){
        //the message is placed in a const for concatenation with the Gameobject name
        const string hitMessage = "We hit: ";

        Debug.Log(hitMessage + other.transform.name);
        //use tags to identify objects instead of names

        Animator enemyAnimator = gameObject.GetComponent<Animator>();

        //Animation Trigger
        if(other.tag == "Player"){
            //damage
            if (playerScriptRef != null){
                // Damage can destroy the player; playerScriptRef then compares equal to null,
                // which is why the null check guards later calls.
                playerScriptRef.Damage();
            }
            
            //animator trigger = OnEnemyDeath where we set speed to 0,
            enemyAnimator.SetTrigger("OnEnemyDeath"); //triggering the animation

            //play an explosion audio
            _speed = 0;
            explosionAudioRef.Play();

            //destroy collider so the player doesn't keep taking damage with the 2seconds before the enemy exists
            Destroy(this.GetComponent<Collider2D>());

            //destory object
            Destroy(this.gameObject,destroyDelay);

        }

        //destroy enemy on laser hit
        if(other.tag == "Laser")
        {

            //calling the scoring method of the player
              if (playerScriptRef != null)
              {
                // Each enemy gives 10 points; UIManager shows the running total.
                playerScriptRef.Score(10);
              }
              //...but also needing to destroy the laser
              Destroy(other.gameObject);

              
              enemyAnimator.SetTrigger("OnEnemyDeath");
              // Stopping here keeps the explosion animation in place during destroyDelay.
              _speed = 0;
              explosionAudioRef.Play();
              
              Destroy(this.GetComponent<Collider2D>());
             Destroy(this.gameObject, destroyDelay); 
        }

          

    }//OnTriggerEnter2D

}//class
