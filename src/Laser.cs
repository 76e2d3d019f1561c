using UnityEngine;

public class Laser : MonoBehaviour
{
    [SerializeField]
    private float _laserspeed = 8.0f;

// Update is called once per frame
    void Update()
    {
       transform.Translate(_laserspeed * Time.deltaTime * Vector3.up); //the equivalent of Vector3(0,1,0) * _speed
    
     // Fixed 7.0 cutoff above the screen top. A triple shot laser removes its parent, which takes
     // the sibling lasers with it.
     if(transform.position.y > 7.0f)
       {
         if(transform.parent != null){
            Destroy(transform.parent.gameObject); //if true! Destroy parent 
         }
        else Destroy(this.gameObject); //if false destroy this object
       } //if
        
    } //Update
} //Laser
