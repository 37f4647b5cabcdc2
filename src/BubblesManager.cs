/*
 * Runs a screen of floating ad bubbles that drift, bounce off the screen edges and each other,
 * react to device shakes and can be dragged or tapped. InitParameters supplies a queue of ad tags
 * and wires the chartboost preparation events; StartBubbles then enables the bubble layer and
 * spawning. While active, each Update tries a spawn every spawnAfterTicks frames, handles input,
 * applies shake, moves the bubbles and records overlapping pairs in collisionArray, then resolves
 * those pairs before moving icons. Tags cycle: spawning dequeues one and a finished bubble
 * enqueues it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Screen corner where new bubbles appear; BubbleStarter sets it through SpawPoint.
/// </summary>
public enum BubbleCorner
{
	left_top,
	left_bottom,
	right_top,
	right_bottom
};

public class BubblesManager : MonoBehaviour
{
	public event AdAction WasFinishedEvent;
	void OnWasFinished ()
	{
		if (WasFinishedEvent != null)
			WasFinishedEvent();
	}
	
	/// <summary>
	/// Cap on live bubbles; InitParameters replaces it, and on the first spawn it also sizes
	/// collisionArray.
	/// </summary>
	private int maxBubbles = 4;
	private const int spawnAfterTicks = 30;
	
	public List<BubbleAd> bubbles;
	public Camera bubbleCamera;
	/// <summary>
	/// Layer 27 adds bit 1 &lt;&lt; 27 to the camera's culling mask in StartBubbles and is the only
	/// layer the grab raycast hits.
	/// </summary>
	public int bubbleLayer = 27;
	
		
	/// <summary>
	/// True from a grab until release; bubbleHit is the grabbed bubble.
	/// </summary>
	private bool bubbleHitted = false;
	private Vector2 position;
	private BubbleAd bubbleHit;

	public BubbleCorner SpawPoint
	{
		get
		{
			return spawnPoint;
		}
		set
		{
			spawnPoint = value;
		}
	}

	private BubbleCorner spawnPoint = BubbleCorner.left_top;
	
	/// <summary>
	/// Marks overlapping pairs found in one frame; a pair is set in one order only and cleared when
	/// resolved.
	/// </summary>
	private bool[,] collisionArray = null;
	private bool bubblesActive = false;
	
	private bool detectAcceleration = true;
	
	private int spawnTicks = 0;
	public float touchStartTime;
	public float touchClickStartTime;
	private float shift;
	/// <summary>
	/// Corners of the area a bubble centre may occupy: the screen corners in world space, inset by
	/// shift.
	/// </summary>
	private Vector3 startPosLB;
	private Vector3 startPosRU;
	private Vector3 newPos;
	private Vector2 newDirection;
	
	public ICustomAdsProvider revmob;
	public ICustomAdsProvider chartboost;
	
	private Queue<string> tags;
	/// <summary>
	/// True while chartboost prepares an ad; spawn attempts pause until a prepare event clears it.
	/// </summary>
	private bool waitForSpawn = false;


	#region Acceleration Filters for shake

	private Vector3 deviceDeltaAcceleration;

	private static float LowPassKernelWidthInSeconds = 1.0f;

	private static float AccelerometerUpdateInterval = 1.0f / 60.0f;

	/// <summary>
	/// (1/60)/1 is about 0.0167, so each sample moves the average roughly 1.7% toward the new
	/// reading.
	/// </summary>
	private static float LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds; // tweakable

	private Vector3 lowPassValue = Vector3.zero; 
	
	private Vector3 LowPassFilter(Vector3 newSample)
	{
		lowPassValue = Vector3.Lerp(lowPassValue, newSample, LowPassFilterFactor);
		return lowPassValue;
	}

	private void CalculateDeltaAcceleration()
	{
		// The reading minus its slow average keeps only quick changes such as a shake; a steady
		// reading cancels out.
		deviceDeltaAcceleration = Input.acceleration - LowPassFilter(Input.acceleration);
	}

	#endregion
	
	public void InitParameters(Queue<string> tagsSequence)
	{
		// The queue length becomes the cap, so four tags allow four bubbles.
		InitParameters(tagsSequence.Count, tagsSequence);
	}
	
	public void InitParameters(int bubblesCount, Queue<string> tagsSequence)
	{
		maxBubbles = bubblesCount;
		tags = tagsSequence;
		
		if(chartboost != null)
		{
			// Handlers are added on each call. A prepared ad spawns with its cached icon and a
			// failed one with a random default icon; both unblock spawning.
			chartboost.CompletePrepareCustomAdEvent += (tag) =>
				{
					SpawnNewBubble(tag);
					waitForSpawn = false;
				};
			
			chartboost.FailPrepareCustomAdEvent += (tag) =>
				{
					SpawnNewBubble(tag, false);
					waitForSpawn = false;
				};
		}
	}

	public void StartBubbles()
	{
		bubbleCamera.cullingMask |= 1 << bubbleLayer;
		if(bubbles == null)
		{
			bubbles = new List<BubbleAd>();
		}
				
		// tags must hold at least one entry, since Peek on an empty Queue throws. A first bubble
		// spawns at once only if none exist and the next tag's icon is cached.
		if(bubbles.Count <= 0 && PMResourcesManager.HaveResource(PMResourceType.bubbles, tags.Peek()))
		{
			SpawnNewBubbleIfCached();
		}
		
		bubblesActive = true;
		
		ValvitixBanner.Instance.LightsOff();
	}

	public void EndBubbles()
	{
		if(bubbles != null)
		for(int i = 0; i < bubbles.Count; i++)
		{
			bubbles[i].HideBubble();
		}
		
		
		bubblesActive = false;
		
		ValvitixBanner.Instance.LightsOn();
	}
	
	void EndOfBubble(BubbleAd bubble)
	{
		bubble.EndOfbubbleEvent -= EndOfBubble;
		// Returning the tag to the back of the queue lets the ads cycle.
		tags.Enqueue(bubble.Tag);
		
		for(int i = 0; i < bubbles.Count; i++)
		{
			if(bubbles[i] == bubble)
			{
				bubbles.RemoveAt(i);
				Destroy(bubble.gameObject);
				break;
			}
		}
		
	}
	
	private void SpawnNewBubble(string tag)
	{
		SpawnNewBubble(tag, true);
	}
	
	private void SpawnNewBubble(string tag, bool adCached)
	{		
		if(bubbles == null)
		{
			bubbles = new List<BubbleAd>();
		}
		
		GameObject bubble = (GameObject) Instantiate(Resources.Load("PluginManager/Bubble"));
		
		
		BubbleAd bubbleAd = bubble.GetComponent<BubbleAd>();
		
		if(adCached)
		{
			bubbleAd.Init(tag, PMResourcesManager.GetResource(PMResourceType.bubbles, tag));
		}
		else
		{
			int iconIndex = GetDefaultIcon();
			// The random index 0, 1 or 2 picks default_0, default_1 or default_2, loaded from
			// Resources the first time it is needed.
			if(!PMResourcesManager.HaveResource(PMResourceType.bubbles, "default_" + iconIndex))
			{
				PMResourcesManager.TryLoadResourceFromPath(PMResourceType.bubbles, "default_" + iconIndex, "PluginManager/BubbleIcon/default_" + iconIndex);
			}
			bubbleAd.Init(tag, PMResourcesManager.GetResource(PMResourceType.bubbles, "default_" + iconIndex));
		}
		
		
		
		bubble.transform.parent = transform;
		bubble.layer = bubbleLayer;
		
		
		// Half the height, e.g. 1.0 for a bubble 2 world units tall, insets the spawn point so the
		// bubble starts fully inside the corner.
		shift = bubble.renderer.bounds.size.y / 2.0f;
		Vector3 v = Vector3.zero;
		switch (spawnPoint) 
		{
			case BubbleCorner.left_top :
			{
				v = new Vector3(0, Screen.height, 0);
				v = bubbleCamera.ScreenToWorldPoint(v);
				v.x += shift;
				v.y -= shift;
				break;
			}
			case BubbleCorner.left_bottom :
			{
				v = new Vector3(0, 0, 0);
				v = bubbleCamera.ScreenToWorldPoint(v);
				v.x += shift;
				v.y += shift;
				break;
			}
			case BubbleCorner.right_top :
			{
				v = new Vector3(Screen.width, Screen.height, 0);
				v = bubbleCamera.ScreenToWorldPoint(v);
				v.x -= shift;
				v.y -= shift;
				break;
			}
			case BubbleCorner.right_bottom :
			{
				v = new Vector3(Screen.width, 0, 0); 
				v = bubbleCamera.ScreenToWorldPoint(v);
				v.x -= shift;
				v.y += shift;
				break;
			}
		}
		
		v.z = this.transform.position.z;
		bubble.transform.position = v;
		
		// Bounds are recomputed from this bubble's size; EndOfBubble later removes and destroys it
		// when its event fires.
		ResetParams(bubbleAd);
		
		bubble.transform.localScale = BubbleAd.scaleSmall;
		
		bubbleAd.ShowBubble();
		bubbleAd.EndOfbubbleEvent += EndOfBubble;
		
		bubbles.Add(bubbleAd);
	}
	
	private int GetDefaultIcon()
	{
		return Random.Range(0, 3);
	}
	
	private void ResetParams(BubbleAd bubble)
	{
		shift = bubble.renderer.bounds.size.y / 2.0f;
		startPosLB = new Vector3(0, 0, 0);
		startPosRU = new Vector3(Screen.width, Screen.height, 0);
		startPosLB = bubbleCamera.ScreenToWorldPoint(startPosLB);
		startPosRU = bubbleCamera.ScreenToWorldPoint(startPosRU);
		
		if(collisionArray == null)
		{
			// Allocated once from maxBubbles at the first spawn; a later change to maxBubbles does
			// not resize it.
			collisionArray = new bool[maxBubbles + 1, maxBubbles + 1];
			for(int i = 0; i != maxBubbles; i++)
			{
				for(int j = 0; j != maxBubbles; j++)
				{
					collisionArray[i, j] = false;
				}
			}
		}
		
		// Insetting by half the bubble stops its edge, not its centre, at the screen border.
		startPosLB.x += shift;
		startPosLB.y += shift;
		startPosLB.z = bubble.transform.position.z;
		startPosRU.x -= shift;
		startPosRU.y -= shift;
		startPosRU.z = bubble.transform.position.z;
	}
	
	void TrySpawnNewBubble()
	{
		if(waitForSpawn)
			return;
		
		spawnTicks++;
		if(spawnTicks % spawnAfterTicks == 0)
		{
			spawnTicks = 0;
			// The counter is reset before this check, so a full screen waits another
			// spawnAfterTicks frames before retrying.
			if(bubbles.Count >= maxBubbles)
			{
				return;
			}
			
			// Any bubble whose centre lies within two radii of the spawn corner on both axes
			// blocks this attempt, so new bubbles do not appear on top of old ones.
			for(int i = 0; i != bubbles.Count; i++)
			{
				switch (spawnPoint) 
				{
				case BubbleCorner.left_top :
				{
					if(startPosLB.x + 2 * shift > bubbles[i].transform.position.x)
					if(startPosRU.y - 2 * shift < bubbles[i].transform.position.y)
							return;
					break;
				}
					
				case BubbleCorner.left_bottom :
				{
					if(startPosLB.x + 2 * shift > bubbles[i].transform.position.x)
					if(startPosLB.y + 2 * shift > bubbles[i].transform.position.y)
							return;
					break;
				}
				case BubbleCorner.right_top :
				{
					if(startPosRU.x - 2 * shift < bubbles[i].transform.position.x)
					if(startPosRU.y - 2 * shift < bubbles[i].transform.position.y)
						return;
					break;
				}
				case BubbleCorner.right_bottom :
				{
					if(startPosRU.x - 2 * shift < bubbles[i].transform.position.x)
					if(startPosLB.y + 2 * shift > bubbles[i].transform.position.y)
						return;
					break;
				}
				}
			}
			
			if(PMResourcesManager.HaveResource(PMResourceType.bubbles, tags.Peek()))
			{
				SpawnNewBubbleIfCached();
			}
		}
	}
	
	void SpawnNewBubbleIfCached()
	{
		// With no chartboost provider no tag is taken and nothing spawns. The tag leaves the queue
		// before preparing, and the prepare events hand it back through their argument.
		if(chartboost != null)
		{
			string tag = tags.Dequeue();
			if(!chartboost.HavePreparedCustomAd(tag))
			{
				waitForSpawn = true;
				chartboost.PrepareCustomAd(tag);
			}
			else
			SpawnNewBubble(tag);
		}
	}
	
	void Awake()
	{
	}
	
	void ShakeBubbles()
	{
		directionAcc = Vector3.zero;
		// An axis whose change is under 0.3 in magnitude is ignored; if both are, nothing happens.
		if(deviceDeltaAcceleration.x >= 0.3f || deviceDeltaAcceleration.x <= -0.3f)
		{
			directionAcc.x = deviceDeltaAcceleration.x;
		}
		if(deviceDeltaAcceleration.y >= 0.3f || deviceDeltaAcceleration.y <= -0.3f)
		{
			directionAcc.y = deviceDeltaAcceleration.y;
		}
		
		if(directionAcc == Vector3.zero)
			return;
		
		// Force is the excess over 0.3 times a random factor, capped at 0.2: a change of (0.5, 0)
		// gives 0.2 times a random value.
		force = directionAcc.magnitude - 0.3f;
		force *= Random.value;
		
		if(force > 0.2f)
		{
			force = 0.2f;
		}
		
		if(force < 0)
		{
			force = 0.01f;
		}
		
		directionAcc = directionAcc.normalized;
		// Random axis weights vary the push between shakes; each bubble not being dragged averages
		// its speed with the force and turns toward the shake.
		directionAcc.x *= Random.value;
		directionAcc.y *= Random.value;
		
		for(int i = 0; i != bubbles.Count; i++)
		{
			if(!bubbles[i].IsFollow)
			{
				bubbles[i].BubbleBounce((bubbles[i].Speed + force) / 2.0f, (bubbles[i].Direction + directionAcc).normalized);
			}
		}
	} 
	
	
	private Vector3 directionAcc = Vector3.zero;
	private float force;
	
	void Update()
	{
		if(!bubblesActive)
			return;
		
		TrySpawnNewBubble(); // Spawn every spawnAfterTicks update call
		GetInput();
				
		if(detectAcceleration)
		{
			CalculateDeltaAcceleration();
			ShakeBubbles();
		}
		
		for(int i = 0; i != bubbles.Count; i++)
		{
			
			bubbles[i].Move(); // main physical movement
			CheckBubbleCollision(bubbles[i], i); // collision detection
		
		}
		
		ResolveAllColision(); // if collision detected calculate direction of bouncing
		
		// Icons move and positions are saved only after collisions are resolved, so both use the
		// corrected positions.
		for(int i = 0; i != bubbles.Count; i++)
		{
			bubbles[i].MoveIcon(); // smoothly move icon inside bubble
			bubbles[i].SaveLastPosition();
		}
	}
	
	void CheckBubbleCollision(BubbleAd bubble, int bubbleNumber)// check if bubble go beyond screen or collides with another bubble
	{
		// A bubble that is neither dragged nor moving starts no check, though a moving bubble can
		// still record a collision with it.
		if(!bubble.IsFollow && !bubble.IsBubbleMoving())
		{
			return;
		}
		
		WallCollision(bubble); // check borders collision
		
		for(int i = 0; i != bubbles.Count; i++)
		{
			if(bubbles[i] == bubble)
			{
				continue;
			}
			
			// Centres closer than one width overlap. The pair is stored as [bubbleNumber, i]
			// unless [i, bubbleNumber] is already set, so each pair is resolved once per frame.
			if(Vector3.Distance(bubbles[i].transform.position, bubble.transform.position) < bubble.renderer.bounds.size.x)
			{
				if(!collisionArray[i, bubbleNumber])
				{
					collisionArray[bubbleNumber, i] = true;
				}
			}
		}
		
	}
	
	
	
	void WallCollision(BubbleAd bubble)
	{
		// Starts at (1, 1); an axis set to -1 marks a wall hit on that axis, after the position is
		// clamped to startPosLB and startPosRU.
		newDirection = Vector3.one;
		
		// Left x border
		if(startPosLB.x > bubble.transform.position.x)
		{
			newPos = bubble.transform.position;
			newPos.x = startPosLB.x;
			bubble.transform.position = newPos;
			bubble.HaveWallCollision = true;
			newDirection.x = -1;
		}
		
		// Left y border
		if(startPosLB.y > bubble.transform.position.y)
		{
			newPos = bubble.transform.position;
			newPos.y = startPosLB.y;
			bubble.transform.position = newPos;
			bubble.HaveWallCollision = true;
			newDirection.y = -1;
			
		}
		
		// Right x border
		if(startPosRU.x < bubble.transform.position.x)
		{
			newPos = bubble.transform.position;
			newPos.x = startPosRU.x;
			bubble.transform.position = newPos;
			bubble.HaveWallCollision = true;
			newDirection.x = -1;
		}
		
		// Right y border
		if(startPosRU.y < bubble.transform.position.y)
		{
			newPos = bubble.transform.position;
			newPos.y = startPosRU.y;
			bubble.transform.position = newPos;
			bubble.HaveWallCollision = true;
			newDirection.y = -1;
		}
		
		if(!bubble.IsFollow) // do bounce if bubble is not following
		{
			bubble.Bounce(newDirection);
		}
		bubble.CheckStress();
	}
	
	void ResolveAllColision() // For all detected collision get direction for bounce
	{
		for(int i = 0; i != bubbles.Count; i++)
		{
			for(int j = 0; j != bubbles.Count; j++)
			{
				
				if(collisionArray[i, j])
				{
					collisionArray[i, j] = false; // for optimisation
					
					Vector3 dirVect = bubbles[j].transform.position - bubbles[i].transform.position; // vector between two bubbles
					dirVect = dirVect.normalized;
					
					// The separated bubble is placed exactly one width from the other along the
					// line between the centres; j moves unless it is dragged or against a wall,
					// then i moves, and if both are, neither moves.
					if(!bubbles[j].IsFollow && !bubbles[j].HaveWallCollision)
					{
                        // rearrange position of bubbles 
						bubbles[j].transform.position = bubbles[i].transform.position + dirVect * bubbles[j].renderer.bounds.size.x;
					}
					else if(!bubbles[i].IsFollow && !bubbles[i].HaveWallCollision)
					{
						bubbles[i].transform.position = bubbles[j].transform.position - dirVect * bubbles[i].renderer.bounds.size.x;
					}

					Vector3 dirVectJ = Vector3.zero;
					// The slopes need both axes; a pair on one axis bounces along the centre line.
					if(dirVect.x != 0.0f && dirVect.y != 0.0f)
					{
						// Reverses the part of bubble j's direction along the centre line and
						// keeps the perpendicular part. Example: a centre line along (1, 1) gives
						// k = 1 and k_perp = -1; direction (1, 0) gives p = -1, v = u = -0.5, new
						// direction (0, -1).
						float k = dirVect.y / dirVect.x;
						float k_perp = - 1.0f / k;
						float p = - bubbles[j].Direction.y + k_perp * bubbles[j].Direction.x;
						float v = p / (k - k_perp);
						float u = k * v;
						dirVectJ.x = 2 * v + bubbles[j].Direction.x; // calculation for first bubble direction
						dirVectJ.y = 2 * u + bubbles[j].Direction.y;
					}
					else
					{
						dirVectJ = dirVect;
					}

					// Both bubbles leave at their mean speed; i heads straight away from j, and a
					// bubble against a wall keeps its direction.
					float speed = (bubbles[j].Speed + bubbles[i].Speed) / 2.0f; // get mean speed

					if(!bubbles[j].HaveWallCollision)
					{
						bubbles[j].BubbleBounce(speed, dirVectJ);
					}
					else
					{
						bubbles[j].BubbleBounce(speed, bubbles[j].Direction);
					}
					
					dirVect.x *= -1;
					dirVect.y *= -1;
					
					if(!bubbles[i].HaveWallCollision)
					{
						bubbles[i].BubbleBounce(speed, dirVect);
					}
					else
					{
						bubbles[i].BubbleBounce(speed, bubbles[i].Direction);
					}
				}
			}
		}
	}
	
	void GetInput() // check tap and drag bubble (from press to release)
	{
		if(Input.GetMouseButtonDown(0))
		{
			touchClickStartTime = Time.realtimeSinceStartup;
		}
		// While the button is held and nothing is grabbed, touchStartTime follows each frame, so
		// after a grab it holds the grab moment used by the click window below.
		if (Input.GetMouseButton(0) && !bubbleHitted)
		{
			touchStartTime = Time.realtimeSinceStartup;			
			CreateRayCastOnBubbles();
		}
		else if(Input.GetMouseButtonUp(0) && bubbleHitted)
		{
			bubbleHitted = false;

			Vector3 mousePos = GetMousePosition();
			mousePos.z = bubbleHit.transform.position.z;

			// Released over the bubble, it stops following and counts as a click if under 0.1 s
			// passed since the grab; released off it, it resumes moving.
			if (Vector3.Distance(mousePos, bubbleHit.transform.position) <= bubbleHit.renderer.bounds.size.x / 2.0f)
			{
				bubbleHit.IsFollow = false;
			
				if( Time.realtimeSinceStartup - touchStartTime < 0.1f)
				{
					bubbleHit.ClickBubble();
				}
			}
			else
			{
				bubbleHit.IsFollow = false;
				bubbleHit.ContinueMoving();
			}
		}
		else if(bubbleHitted)
		{
			Vector3 mousePos = GetMousePosition();
			mousePos.z = bubbleHit.transform.position.z;
			bubbleHit.Follow(mousePos);
		}
		else if(Input.GetMouseButtonUp(0) && !bubbleHitted)
		{
			// A quick release, under 0.2 s after the press with no bubble grabbed, raises
			// WasFinishedEvent.
			if(Time.realtimeSinceStartup - touchClickStartTime < 0.2f)
			{
				OnWasFinished();
			}
		}
		
	}
	
	void CreateRayCastOnBubbles() // check if tap was on bubble
	{
		RaycastHit hitField = new RaycastHit();

		Ray myray = new Ray();
		position = GetScreenMousePosition();
		myray = bubbleCamera.ScreenPointToRay(new Vector3(position.x, position.y, 0));

		if(!bubbleHitted && Physics.Raycast(myray, out hitField, (bubbleCamera.far), 1 << bubbleLayer))
		{
			bubbleHit = hitField.collider.gameObject.GetComponent<BubbleAd>();
			bubbleHitted = true;
			bubbleHit.IsFollow = true;
			bubbleHit.Follow(GetMousePosition());
		}
	}
	
	Vector2 GetScreenMousePosition()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0)
			{
				return new Vector2(Input.touches[0].position.x, Input.touches[0].position.y);
			}
		}
		return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}
	
	Vector3 GetMousePosition()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0)
			{
				return bubbleCamera.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 100));
			}
		}

		// Depth 100 from the camera; callers then replace z with the bubble's own depth.
		return bubbleCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
	}
}
