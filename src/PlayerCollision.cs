/*
 * Ends a run when the player hits an object tagged Obstacle. It shows the restart UI, recolours
 * the obstacle, disables movement and hides the player. It then replaces the player with a
 * cubesInRow-cubed grid of small physics cubes and blasts them outward. Time slows to 0.6 at once
 * and is set to 0 after restartDelay through Invoke, and in the Endless scene the saved high score
 * is also submitted. Start must run first so the grid pivot is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerCollision : MonoBehaviour
{
    public GameObject Player;
    public PlayerMovement movement;
    public float cubeSize = 0.2f;
    public int cubesInRow = 5;
    public float explosionForce = 1000f;
    public float explosionRadius = 1000f;
    public float explosionUpward = 500f;
    public float restartDelay = 2f;
    public GameObject RestartUI;
    public Material mat;
    float cubesPivotDistance;
    Vector3 cubesPivot;

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1;
    }

    void Start()
    {
        // With the defaults, 0.2 × 5 / 2 = 0.5, so piece centres run from -0.5 to 0.3 around the
        // player on each axis.
        cubesPivotDistance = cubeSize * cubesInRow / 2;
        cubesPivot = new Vector3(cubesPivotDistance, cubesPivotDistance, cubesPivotDistance);
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        if(collisionInfo.collider.tag == "Obstacle")
        {
            RestartUI.SetActive(true);
            // sharedMaterial assigns mat without making a per-renderer copy.
            collisionInfo.collider.GetComponent<Renderer>().sharedMaterial = mat;
            movement.enabled = false;
            // Deactivating the player first keeps its own Rigidbody out of the explosion.
            gameObject.SetActive(false);
            // The default of 5 per row gives 5 × 5 × 5 = 125 pieces.
            for(int i = 0; i < cubesInRow; i ++){
                for(int j = 0; j < cubesInRow; j ++){
                    for(int k = 0; k < cubesInRow; k ++){
                        createPiece(i, j, k);
                    }
                }
            }
        
            explode();
            Time.timeScale = 0.6f;
            FindObjectOfType<GameManager>().EndGame();
            // Invoke counts scaled time, so at 0.6 the default 2-second delay takes about 3.3 real
            // seconds.
            Invoke("Freeze", restartDelay);
            // Only the Endless scene submits, and it sends the saved high score truncated to int,
            // not the score of this run.
            if(SceneManager.GetActiveScene().name == "Endless")
            {
            //saves score if reset in endless mode
            FindObjectOfType<PlayServiceDTR>().saveScore((int)PlayerPrefs.GetFloat("Highscore"));
            }
        }
        
    }

    public void Freeze()
        {
            Time.timeScale = 0f;
        }

    void createPiece(int x, int y, int z){
    GameObject piece;
    piece = GameObject.CreatePrimitive(PrimitiveType.Cube);

    piece.transform.position = transform.position + new Vector3(cubeSize * x, cubeSize * y, cubeSize * z) - cubesPivot;
    piece.transform.localScale = new Vector3(cubeSize, cubeSize, cubeSize);

    piece.AddComponent<Rigidbody>();
    // Pieces take the player's current material, so they match its look.
    piece.GetComponent<Renderer>().material = Player.GetComponent<Renderer>().material;
    // Mass equals cubeSize, 0.2 by default.
    piece.GetComponent<Rigidbody>().mass = cubeSize;

    }

    public void explode(){
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
       
        foreach(Collider hit in colliders){
            Rigidbody rb = hit.GetComponent<Rigidbody>();
            
            if(rb != null){
                // Force falls off with distance inside explosionRadius, and explosionUpward shifts
                // the apparent blast point down so the pieces are also thrown upward.
                rb.AddExplosionForce(explosionForce, transform.position, explosionRadius, explosionUpward);
            }
        }
    }
}
