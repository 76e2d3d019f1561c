using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Player : MonoBehaviour
{
    [SerializeField]
    private GameObject _laserPrefab;

    [SerializeField]
    private float _speed = 5.0f;

    [SerializeField]
    private SpawnManager _spawnManagerRef;

    [SerializeField]
    private float _fireRate = 0.5f;

    [SerializeField] //can change /check value in inspector 3 - value set at Start()
    private int _lives = 3;

    [SerializeField]
    private int _score = 0;

    [SerializeField]
    private GameObject _tripleshotPrefab;

    [SerializeField]
    private bool _tripleshotactive = false; //powerdown timeManager
    
    [SerializeField]
    private bool _shieldsactive = false;

    [SerializeField]
    private GameObject _shieldVisualizer;

    [SerializeField]
    private UIManager _uiManagerRef;

    [SerializeField]
    private GameObject rightEngine;
        
    [SerializeField]
    private GameObject leftEngine;
    
    [SerializeField]
    private GameObject trusterGameObj;

    private Vector3 trusterScaleChange;

    [SerializeField]
    private AudioSource laserAudioRef;

    [SerializeField]
    private AudioSource explosionAudio; //audio for death

    [SerializeField]
    private AudioSource powerUpAudio;

    private float _nextFire = 0.0f;

    private int _tripleShotCount = 0; //pickups whose timer is still running

    private int _speedUpCount = 0; //speed boosts still running
    private float _speedBeforeBoosts; //speed before the first of the running boosts


     /// <summary>
     /// Resets the position to the origin, so any scene placement is overwritten.
     /// </summary>
     void Start()
     {
        //assign script
        laserAudioRef = gameObject.GetComponent<AudioSource>();
        // Added to the thruster scale during a speed boost and taken off when it ends; stacked
        // boosts each add and remove it.
        trusterScaleChange = new Vector3(0.2f, 0.2f, 0);
        /***position***/
        transform.position = new Vector3(0, 0, 0); //transform.position = default is a new vector 
                                                      //0,0,0 - down the z axis, wherever the camera is looking

        _shieldVisualizer.SetActive(false);      
        rightEngine.SetActive(false);      
        leftEngine.SetActive(false);      
        
        if(laserAudioRef == null)
        {
            Debug.LogError("Laser Audio Reference is NULL on Player");
        }

    } //Start

     void Update()
     {

        PlayerMovement(); //calling the function for the movement
        /***reducing what Update does with functions it calls***/
      if(Input.GetKeyDown(KeyCode.Space) && Time.time > _nextFire)
      {
        FireLaser();
      }//if Input.GetKeyDown


    }//Update

    void PlayerMovement()
    {
        float hInput = Input.GetAxis("Horizontal");//supports -1 to 1 for controllers, as well as binary
        float vInput = Input.GetAxis("Vertical");

        //The transform.translate returns back to zero on the axis once the translation is removed from Update().
        //need to save direction elsewhere. 
        Vector3 direction = new Vector3(hInput, vInput, 0);

      
         // direction is not normalised, so diagonal input moves about 1.41 times faster.
         transform.Translate(direction * Time.deltaTime * _speed); //mitigating transform.translate's tendency to return positional value to zero
        
        //using field PosY to set an upper boundary through position clamping
        float PlayerPosYLimitUp =  0.0f;
        float PlayerPosYLimitLow = -3.9f;
        //using PosX for positional axis x limit 
      
        float PlayerPosXLimitUp = 11.35f;
        // Mirrored from the right limit, giving -11.35.
        float PlayerPosXLimitLow = (PlayerPosXLimitUp*-1);
        
        //positional clamp upper 
          if(transform.position.y > PlayerPosYLimitUp)
          {
            transform.position = new Vector3(transform.position.x, PlayerPosYLimitUp, transform.position.z);
          }
          else if(transform.position.y < PlayerPosYLimitLow)
          {
            transform.position = new Vector3(transform.position.x, PlayerPosYLimitLow, transform.position.z);
          } 
        
            //Player will warp from left and right edges with clamping set by the if/else statement, also taking player fom being destroyed

          if(transform.position.x >= PlayerPosXLimitUp)
        {
           transform.position = new Vector3(PlayerPosXLimitLow, transform.position.y, transform.position.z); 
        }
         else if(transform.position.x <= PlayerPosXLimitLow)
        {
           transform.position = new Vector3(PlayerPosXLimitUp, transform.position.y, transform.position.z); 
        }



    } //PlayerMovement

    void FireLaser(){
           /***VECTOR POSITION, WAS GETTING "FIRING" FROM PLAYER POSITION***/
      //transform.position is default of Vector3(0, 0, 0);
      if(!_tripleshotactive){

        float offsetY = 0.8f; //Unity How to Fix Projectile Fire Position (use Z axis later on in course)
        Vector3 laserPos = new Vector3(transform.position.x, transform.position.y + offsetY, transform.position.z);

      //Instantiate one than start adding stuff or modifing the prefab
      //allow the gameobject to start instantiated somewhere other than zero
      Instantiate(_laserPrefab, laserPos, Quaternion.identity);
      } //Shooting Only One
      else if(_tripleshotactive){

          // The triple shot prefab spawns at the player's centre with no offsetY; the prefab's
          // children set their own offsets.
          Instantiate(_tripleshotPrefab, transform.position, Quaternion.identity);
      }//else if

        _nextFire = Time.time + _fireRate; //unity docs: Time.Time = the time at the beginning of this frame
                                   // _fireRate is the offset

        laserAudioRef.Play();

    } //FireLaser

    /// <summary>
    /// A shield soaks one hit fully and takes no life.
    /// </summary>
    public void Damage(){
     //Shield Active
     
        if(_shieldsactive == false)
        {
            //if all this is false, remove a live
            _lives -= 1;
            
            //Ui Updating the 'Lives' sprite
            _uiManagerRef.UpdateLives(_lives);
            
            //check which engine to turn on
            if(_lives == 2)  
             rightEngine.SetActive(true); 
            
             // Each engine switches on at a fixed life count: right at 2, left at 1.
             if(_lives == 1)  
             leftEngine.SetActive(true); 

            Debug.Log("Player Damaged. Amount of lives left: " + _lives);
        } //false
        else
        {
            _shieldsactive = false;
            _shieldVisualizer.SetActive(false);
            Debug.Log("Shields down! - Shields up when hit.");
            Debug.Log("Lives remaining: " + _lives);
            // The early return skips the death check, which is fine because lives did not change.
            return; //end function if _shieldsactive is true
        }//else

        // Game over runs only once lives reach zero. The object is destroyed, so later enemy hits
        // find playerScriptRef equal to null.
        if(_lives < 1){

            _spawnManagerRef.OnPlayerDeath();

        //updating gameOverText
        _uiManagerRef.ShowGameOverText();
        explosionAudio.Play();
        
        Destroy(this.gameObject);
                
        } //if

    }//Damage

    public void EnableTripleShot(){
        _tripleshotactive = true;
        _tripleShotCount++;
        powerUpAudio.Play();
        Debug.Log("Triple shot has been enabled!");
        // Each pickup starts its own 5 s timer; only the last timer running turns triple shot off.
        StartCoroutine(TripleShotPowerDownRoutine(5.0f));
    }//Triple Shot Powerup 

    IEnumerator TripleShotPowerDownRoutine(float lengthTime){

         yield return new WaitForSeconds(lengthTime);
         if(--_tripleShotCount == 0)
            _tripleshotactive = false;
         Debug.Log("Triple Shot time expired!");

    }//Triple Shot Powerup expiration for tripleshot in Laser

    public void EnableSpeedUp(){
        //speed _speed field to a temp one to allow application 
        //Hit is a public method that will be accessable to any script that has access to the Player script 
        //How the AABB works, Player collective to the box hits the collider for PowerUp and activats

        if(_speedUpCount++ == 0)
            _speedBeforeBoosts = _speed;
        _speed = 8.5f;
        trusterGameObj.transform.localScale += trusterScaleChange;
        powerUpAudio.Play();
        Debug.Log("Speed up!");

        //Call a coroutine to wait until SpeedUp is done, than revert back to previous speed

        StartCoroutine(SpeedDownRoutine(5.0f, _speedBeforeBoosts));

    }//SpeedUp

    IEnumerator SpeedDownRoutine(float lengthTime, float _prevSpeed){

            yield return new WaitForSeconds(lengthTime);
            if(--_speedUpCount == 0)
                _speed = _prevSpeed;
            trusterGameObj.transform.localScale -= trusterScaleChange;
            Debug.Log("Speed up expired.");

    }//SpeedDownRoutine


    /// <summary>
    /// Shields have no timer and last until the next hit. A second pickup while active is wasted.
    /// </summary>
    public void EnableShields()
    {
        _shieldsactive = true;
        _shieldVisualizer.SetActive(true);
        powerUpAudio.Play();
        Debug.Log("Shields Up!");
    }//Shields

    public void Score(int amount)
    {
        
        _score += amount;

           if(_uiManagerRef != null)
            _uiManagerRef.UpdateScoreText(_score);

        Debug.Log("Player Scored: " + amount + " points!");         
        Debug.Log("Score: " + _score);
    } //Score

} //Class
