using UnityEngine;

public class TripleShot : MonoBehaviour
{
    [SerializeField]
    private float _speed = 3.0f;

    [SerializeField]
    private float _yDownLimit = -5.8f;

    [SerializeField]
    private float _yUpLimit = 7.8f;




 // Update is called once per frame
    void Update()
    {
        //Top Only, Y is up and down, so remove the negative from the Vector2.Down
        transform.Translate(_speed * Vector2.down * Time.deltaTime);

        if(transform.position.y <= _yDownLimit){
            Destroy(this.gameObject);
        }
    } //Update()

    /// <summary>
    /// One script drives all power-ups; this.tag picks the effect, so a prefab's tag must match a
    /// case name exactly.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other){
        //check if theobject is the player
        if(other.tag == "Player"){
            //if player
            //grab the player component
            Player player = other.gameObject.GetComponent<Player>();
            //cast to player, call public method of the player component
            if(player != null)
            {
                switch(this.tag)
                {

                    case "TripleShot":
                        {
                        player.EnableTripleShot();
                        break; //case curly brackets keep method local to the case
                        }//TripleShot 

                    case "SpeedUp":
                        {
                        player.EnableSpeedUp();
                        break;
                        } //SpeedUp
                
                    case "Shield":
                        {
                        player.EnableShields();
                        break;
                        } //ShieldUp

                    default:
                        Debug.Log("Power Up Not Tagged"); 
                        break;
                }//switch

            }//if

            // Destroyed on player contact even when the tag matched no case.
            Destroy(this.gameObject);
           
        }//if

    }//OnTriggerEnter

} //TripleShot
