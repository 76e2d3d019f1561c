using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{

    [SerializeField]
    private GameObject _enemyPrefab;

    [SerializeField]
    private GameObject _enemyContainer;

    [SerializeField]
    private float spawnEnemyWaitTime = 4.0f;

    private bool _stopSpawning = false;

    [SerializeField]
    private GameObject[] _powerUpPrefabs;

    [SerializeField]
    private GameObject _powerUpContainer;

    [SerializeField]
    private float powerWaitTimeUp = 10.0f;

    [SerializeField]
    private float powerWaitTimeLow = 7.0f;

    private float _xRBound = 9.0f;
    private float _xLBound = -9.0f;

    private float _yTripleUpLimit = 7.8f;

    /// <summary>
    /// The first enemy arrives 3 s after StartSpawning, then one every spawnEnemyWaitTime.
    /// </summary>
    IEnumerator SpawnEnemyRoutine(){
        //while loop called within coroutine, same as Update()
        yield return new WaitForSeconds(3.0f);
        // _stopSpawning is checked only after each wait, so one more spawn can land after player
        // death.
        while(_stopSpawning == false){

       
       GameObject newEnemy = Instantiate(_enemyPrefab);
       newEnemy.transform.parent = _enemyContainer.transform;

      yield return new WaitForSeconds(spawnEnemyWaitTime);
    } //while
}//coroutine

   IEnumerator SpawnPowerUpRoutine(){
      //for better clarity and flow of the routine
        yield return new WaitForSeconds(4.0f);
        while(_stopSpawning == false){

       float newX = Random.Range(_xLBound, _xRBound);
       Vector3 newPos = new Vector3(newX, _yTripleUpLimit, 0);

       //random number for powerup
       int newPowerID = Random.Range(0, _powerUpPrefabs.Length); //Length = maxvalue, which is normally a limited range
       Debug.Log("New Power ID: " + newPowerID);
       
       GameObject newPower = Instantiate(_powerUpPrefabs[newPowerID], newPos, Quaternion.identity);
       newPower.transform.parent = _powerUpContainer.transform;
       //wait a random number of seconds within the field range
       float newWaitTime = Random.Range(powerWaitTimeLow, powerWaitTimeUp);

       yield return new WaitForSeconds(newWaitTime);
    } //while
  
  }//IE

  public void OnPlayerDeath(){ 
      _stopSpawning = true; 
      Debug.Log("Game Over - Stop Spawning");     //Bool _stopSpawning is read from SpawnEnemyRoutine()

      // Clears live enemies; power-ups in their own container are left in place.
      foreach (Transform child in _enemyContainer.transform)
      {
          Destroy(child.gameObject);
      }
  } //OnPlayerDeath

  public void StartSpawning(){
      StartCoroutine(SpawnEnemyRoutine()); //coroutine 2
      StartCoroutine(SpawnPowerUpRoutine()); //coroutine 
  }//Start Spawning

} //SpawnManager
