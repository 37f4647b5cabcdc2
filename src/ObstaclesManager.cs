/*
 * Keeps a reusable pool of obstacle objects and places them on circles. Awake fills the pool with
 * obstaclesCount inactive instances under obstaclesParent. SpawnObstacle takes the first unused
 * one, or clones a new one when none is free, puts it on the circle's rim and registers it with
 * that circle. The obstacles list is the only pool state, and the pool grows but never shrinks.
 */
using UnityEngine;
using System.Collections;

public class ObstaclesManager : MonoBehaviour
{
    static ObstaclesManager instance;
    public static ObstaclesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(ObstaclesManager)) as ObstaclesManager;
            }

            return instance;
        }
    }

    public GameObject obstaclePrefab;
    public Transform obstaclesParent;
    public int obstaclesCount = 200;
    public float minCircleDiameterForObstacle = 5;

    ArrayList obstacles = new ArrayList();

    void Awake()
    {
        for (int i = 0; i < obstaclesCount; i++)
        {
            ObstacleScript obstacle = (Instantiate(obstaclePrefab) as GameObject).GetComponent<ObstacleScript>();
            obstacle.trans.name = "Obstacle_" + i;
            obstacle.trans.parent = obstaclesParent;
            obstacle.SetState(false);
            obstacles.Add(obstacle);
        }
        obstaclePrefab.SetActive(false);
    }

    public void SpawnObstacle(CircleScript toCircle, float angle, bool isIn, ObstacleType type)
    {
        // NONE means no obstacle, so nothing is taken from the pool.
        if (type == ObstacleType.NONE)
        {
            return;
        }

        Quaternion localRotation = Quaternion.Euler(0, 0, angle);
        // Rotates the up vector by angle and scales it to the rim distance, for example angle 90
        // turns (0,1,0) into (-1,0,0).
        Vector3 localPosition = localRotation * ( new Vector3(0, 1, 0) ) * (toCircle.diameter - toCircle.circleBorder * .5f); 
        ObstacleScript obstacle = GetObstacle();
        obstacle.trans.position = toCircle.trans.position + localPosition;
        // A negative x scale mirrors the obstacle when rotateOppositeSpeed is positive, and a
        // negative y scale flips it inward when isIn is true.
        obstacle.trans.localScale = new Vector3(toCircle.rotateOppositeSpeed > 0 ? -1 : 1, isIn ? -1 : 1, 1);
        obstacle.trans.rotation = localRotation;
        obstacle.obstacleType = type;
        toCircle.RegisterObstacle(obstacle);
    }

    ObstacleScript GetObstacle()
    {
        ObstacleScript obstacle = null;
        
        foreach (ObstacleScript iterator in obstacles)
        {
            if (!iterator.isUsed)
            {
                obstacle = iterator;
                break;
            }
        }

        if (obstacle == null)
        {
            // The prefab was deactivated at the end of Awake, so it is briefly reactivated so that
            // the new clone starts out active.
            obstaclePrefab.SetActive(true);
            obstacle = (Instantiate(obstaclePrefab) as GameObject).GetComponent<ObstacleScript>();
            obstacle.trans.name = "Obstacle_" + obstacles.Count;
            obstacle.trans.parent = obstaclesParent;
            obstacles.Add(obstacle);
            obstaclePrefab.SetActive(false);
        }

        return obstacle;
    }
}
