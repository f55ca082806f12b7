/*
 * Sets up a skating level's collision, pickups and respawn data, and runs rail grinding along a
 * list of node positions. Init must run first: it finds the scene objects and creates the lists
 * that init_rails, init_points and the grind methods use. init_rails and init_points copy child
 * positions into lists and then destroy the source objects. find_node snaps the skater onto the
 * nearest rail node and picks a travel direction. follow_nodes is then called repeatedly and moves
 * the skater from node to node until the rail ends, the target is too far away, the skater bails
 * or the timer runs out.
 */
using UnityEngine;
using System.Collections;

public struct MSGPack
{
    public string msg;
    public string dispText;
    public UIMSGPriority priority;
    /// <summary>
    /// The parameter order is msg, priority, dispText, which differs from the field order.
    /// </summary>
    public MSGPack(string msg, UIMSGPriority p, string dispText)
    {
        this.msg = msg;
        this.priority = p;
        this.dispText = dispText;
    }
}

public class SkatingRailHandler : MonoBehaviour
{
    public SkatingEngine gScript;
    private GameObject railObj;
    public Transform vObj;
    private GameObject respawnObj;
    /// <summary>
    /// respawnPoints and respawnEuler are parallel lists: the same index gives the position and
    /// rotation of one restart point.
    /// </summary>
    private ArrayList respawnPoints;
    private ArrayList respawnEuler;
    private Transform rail_trans;
    private Transform spawn_trans;
    /// <summary>
    /// During a grind this is the index in railList of the current node; the init loops count into
    /// it and then reset it to 0.
    /// </summary>
    private int iCount;
    public Vector3 lastPos;
    /// <summary>
    /// World positions of the raildata children in hierarchy order; the grind code treats
    /// neighbouring indices as neighbouring points along the rail.
    /// </summary>
    private ArrayList railList;

    private Transform r_trans;
    private Transform ptr_trans;
    private Vector3 nearestNode;
    /// <summary>
    /// "forward" means increasing railList indices and "backward" means decreasing ones.
    /// </summary>
    private string nodeProgression;
    public bool isNode;
    public bool isOnSlider;
    public bool isSliding;


    /// <summary>
    /// In the shown code this is only compared against 50 and reset to 0.
    /// </summary>
    private float balance;
    public string grindTrick;
    public bool resetTrick;
    private string lastDir;
    private Vector3 lastGrindPos;
    private ArrayList switchModList; 
    /// <summary>
    /// Scratch list that find_node fills with candidate indices and clears after every call.
    /// </summary>
    private ArrayList nearNodes;

    private bool hasDonePickpAchiev;
    private PlayerProfile profile;
    /// <summary>
    /// Counts already-collected pickups, so the GUI receives 0, 1, 2… in environment order.
    /// </summary>
    private int pickedItem;

    public void Init()
    {
        railObj = GameObject.Find("raildata");
        rail_trans = railObj.transform;
        respawnObj = GameObject.Find("restart");
        spawn_trans = respawnObj.transform;
        r_trans = gScript.transform;
        ptr_trans = GameObject.Find("proxy_node_follow").transform;
        iCount = 0;
        isNode = false;
        resetTrick = true;
        lastPos = Vector3.zero;
        railList = new ArrayList();
        switchModList = new ArrayList();
        nearNodes = new ArrayList();
        respawnEuler = new ArrayList();
        respawnPoints = new ArrayList();
        profile = PlayerProfileManager.GetInstance().GetCurrentProfile();
    }

    /// <summary>
    /// Names are gathered in the first loop and reparented in the second, so the children of
    /// col_trans are not moved while they are being enumerated.
    /// </summary>
    public void apply_colliders()
    {
        GameObject vHolder = new GameObject("v_parent");
        vObj = vHolder.transform;
        vObj.position = new Vector3(0, 0, 0);
        vObj.parent = gScript.col_trans;

        foreach (Transform child in gScript.col_trans)
        {
            string child_name = child.gameObject.name;
            // Any name containing "_mesh" gets a MeshCollider; every other child gets a
            // BoxCollider. A switch_ or vert_ child can also be a mesh child.
            if (child_name.IndexOf("_mesh") > -1)
            {
                child.gameObject.AddComponent("MeshCollider");
            }
            else
            {
                child.gameObject.AddComponent("BoxCollider");
            }
            if (child_name.IndexOf("switch_") > -1 || child_name.IndexOf("vert_") > -1)
            {
                switchModList.Add(child_name);
            }
        }
        for (int i = 0; i < switchModList.Count; i++)
        {
            string o_name = switchModList[i] as string;
            Transform t = gScript.col_trans.Find(o_name);
            t.parent = vObj;
        }
    }

    /// <summary>
    /// The checks run in order, so a name that contains both "pickup_" and "secret_" is handled as
    /// a pickup.
    /// </summary>
    public void init_achievement()
    {
        GameObject env = GameObject.Find("environment");
        foreach (Transform child in env.transform)
        {
            if (child.name.IndexOf("pickup_") > -1)
            {
                pickup_item(child);
            }
            else if (child.name.IndexOf("secret_") > -1)
            {
                config_secret(child);
            }
            else if (child.name.IndexOf("special_trick_") > -1)
            {
                special_trick(child);

            }
        }
    }   

    private void config_secret(Transform t)
    {
        if (CONST.GAME_MODE == GameMode.Career){
            BoxCollider bx = t.gameObject.AddComponent(typeof(BoxCollider)) as BoxCollider;
            bx.isTrigger = true;
            t.gameObject.tag = AchievementTag.SecretArea.ToString();
        }
        // The marker is hidden in every mode; it is only made a trigger in Career.
        t.gameObject.renderer.enabled = false;
    }

    private void pickup_item(Transform t)
    { 
        bool hasPickedup = profile.HasPickedup(t.name);
        // An uncollected item in Career spins and becomes a tagged trigger. Every other item is
        // hidden.
        if (CONST.GAME_MODE == GameMode.Career && !hasPickedup)
        {
            t.gameObject.AddComponent(typeof(Spin));
            BoxCollider bx = t.gameObject.AddComponent(typeof(BoxCollider)) as BoxCollider;
            bx.isTrigger = true;
            t.gameObject.tag = AchievementTag.PickupItem.ToString();
        }
        else 
        {
            t.gameObject.renderer.enabled = false;

            // An item already collected in Career is reported to the GUI, which advances the
            // collected count.
            if (CONST.GAME_MODE == GameMode.Career && hasPickedup)
            {
                SkatingGUIHandler.INSTANCE.pickup_item(pickedItem);
                pickedItem++;
            }
        }
       
    }

    private void special_trick(Transform t)
    {
        if (CONST.GAME_MODE == GameMode.Career)
        {
            BoxCollider bx = t.gameObject.AddComponent(typeof(BoxCollider)) as BoxCollider;
            bx.isTrigger = true;
            t.gameObject.tag = AchievementTag.SpecialTrick.ToString();
        }
        t.gameObject.renderer.enabled = false;
    }

    public void init_rails()
    {
        // Positions are stored as values, so the list stays usable after raildata is destroyed
        // below.
        foreach (Transform child in rail_trans)
        {
            iCount = iCount + 1;
            railList.Add(child.position);
        }
        iCount = 0;
        Destroy(railObj);
    }

    public void init_points()
    {
        foreach (Transform child in spawn_trans)
        {
            iCount = iCount + 1;
            respawnPoints.Add(child.position);
            respawnEuler.Add(child.eulerAngles);
        }
        iCount = 0;
        Destroy(respawnObj);
    }

    public void find_point()
    {
        // If no point is closer than this, restartPos and restartRot keep their previous values.
        // The strict < lets the earlier point win a tie.
        float nearestDistance = 100000f;
        Vector3 playerPos = gScript.m_trans.position;
        for (int i = 0; i < respawnPoints.Count; i++)
        {
            Vector3 point = (Vector3)respawnPoints[i];
            float distance = Vector3.Distance(playerPos, point);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                gScript.restartPos = point;
                gScript.restartRot = (Vector3)respawnEuler[i];
            }
        }
    }

    public void find_node()
    {
        isNode = false;
        iCount = 0;
        Vector3 balancePos = gScript.bf_trans.position;
        // The threshold shrinks to each accepted distance, and each hit is inserted at the front,
        // so nearNodes[0] ends up as the nearest node within 8 units. Example: distances 6, 9, 3,
        // 5 insert index 0, then index 2, giving [2, 0]. Because the test is <=, a later node at
        // equal distance wins.
        float nearestDistance = 8f;
        for (int i = 0; i < railList.Count; i++)
        {
            Vector3 nodePos = (Vector3)railList[i];
            float distance = Vector3.Distance(balancePos, nodePos);
            if (distance <= nearestDistance)
            {
                nearestDistance = distance;
                nearNodes.Insert(0, i);
            }
        }

        if (nearNodes.Count > 0)
        {
            int nearestIndex = (int)nearNodes[0];				
            Vector3 nearestPos = (Vector3)railList[nearestIndex];
            iCount = nearestIndex;
            nearestNode = nearestPos;		
            isNode = true;
			gScript.isGrind = true;
			gScript.switch_transition(0);	
			gScript.isGrind = false;
			gScript.inAir = false;
			gScript.isOkToInterrupt = true;
			gScript.animOverride = 0;	


            gScript.m_trans.position = nearestPos;
            gScript.sCommand = grindTrick;
			gScript.push_command();
			gScript.hold_2 = true;
        }

        nearNodes.Clear();
		
        if (isNode)
		{
			// The neighbours are clamped at both ends, so at index 0 the "previous" node is the
			// current node itself.
			int init_node = Mathf.Max(iCount - 1, 0);
			int last_node = Mathf.Min(iCount + 1, railList.Count - 1);
			Vector3 sV31 = (Vector3)railList[init_node];
			Vector3 sS32 = (Vector3)railList[last_node];
			string dD = "backward";
			float ssF = Vector3.Distance(gScript.bf_trans.position, sV31);
			float ssB = Vector3.Distance(gScript.bf_trans.position, sS32);
			Vector3 s_temp = sV31;
			dD = "backward";
			// This picks the closer of the two neighbours, and a tie goes to the forward one.
			if (ssF >= ssB)
			{
				s_temp = sS32;
				dD = "forward";
			}
			ptr_trans.position = gScript.m_trans.position;
			ptr_trans.rotation = gScript.m_trans.rotation;
		    ptr_trans.LookAt(s_temp, Vector3.up);

            // If the skater faces within 50 degrees of the chosen neighbour, travel continues
            // toward it; otherwise it is reversed. Example: neighbour forward, angle 120 →
            // backward.
            float seA = Vector3.Angle(gScript.m_trans.forward, ptr_trans.forward); 
			switch (dD)
			{
				case "forward":
					if (seA < 50f){ nodeProgression = "forward"; }
					else { nodeProgression = "backward"; }
					break;
				case "backward":
					if (seA < 50f){ nodeProgression = "backward"; }
					else { nodeProgression = "forward"; }
					break;
			}	
			gScript.balance_ptr.position = gScript.m_trans.position;
			gScript.balance_ptr.rotation = gScript.m_trans.rotation;
            
            isSliding = true;
			gScript.toggle_shadow(false);
			
			gScript.sound_script.play_audio("rHit");
			
            // trick2L and trick2R count as slides, keep isSliding true and play the slide sound;
            // any other trick plays the grind sound.
            switch (grindTrick)
			{
				case "trick2L":
					gScript.sound_script.play_grind_sound("slide_fx");
					break;
				case "trick2R":
					gScript.sound_script.play_grind_sound("slide_fx");
					break;
				default:
                    isSliding = false;
					gScript.sound_script.play_grind_sound("grind_fx");
					break;
			}
			
			RRDebug.Log(nodeProgression);
			// isGrind set here is what lets follow_nodes run its exit clean-up later.
			gScript.isGrind = true;
			gScript.isOkToCast = false;
			isOnSlider = true;
		}
		
    }

    public void follow_nodes()
    {
        // If nodeProgression was never set, neither case matches and the target stays at node 0.
        int now_node = 0;
        switch (nodeProgression)
        {
            case "forward":
                now_node = Mathf.Min(iCount + 1, railList.Count - 1);
                break;
            case "backward":
                now_node = Mathf.Max(iCount - 1, 0);
                break;
        }
        Vector3 c_pos = gScript.m_trans.position;
        Vector3 t_pos = (Vector3)railList[now_node];

  
        float sD = Vector3.Distance(c_pos, t_pos);
        // At 60 fps the factor is about 0.08, so each call moves the skater roughly 8% of the
        // remaining distance.
        Vector3 m_pos = Vector3.Lerp(c_pos, t_pos, 4.7999997f * Time.deltaTime);
        // Targeting either end of the list ends the ride; the non-short-circuit | evaluates both
        // comparisons but gives the same result.
        if (now_node >= railList.Count - 1 | now_node <= 0)
        {
            isOnSlider = false;
        }

        // The ride also ends if the target is over 40 units away, the state is "bail", or gTime
        // has run out.
        if (sD > 40f | gScript.myStat == "bail" | gScript.gTime <= 0)
        {
            isOnSlider = false;
        }

        if (isOnSlider == false)
        {
            // The clean-up only runs while isGrind is still true, so calls after exiting change
            // nothing.
            if (gScript.isGrind)
            {
                if (balance < 50f)
                {
                    gScript.isOkToInterrupt = true;
                    // The exit counts as a "perfect" release only while balance is under 50 and
                    // resetTrick is set.
                    if (resetTrick)
                    {
                        gScript.release_balance_grind("grind", 0);
                        gScript.score_script.check_tricklist("perfect");
                    }
                }

                lastPos = gScript.m_trans.position;

                isNode = false;
                gScript.toggle_shadow(true);
                balance = 0;
                gScript.isGrind = false;
                gScript.isOkToCast = true;
            }
        }
        else if (isOnSlider)
        {


            ptr_trans.position = gScript.m_trans.position;
            ptr_trans.rotation = gScript.m_trans.rotation;
            ptr_trans.LookAt(t_pos, Vector3.up);
            Quaternion sMR = Quaternion.Slerp(gScript.m_trans.rotation, ptr_trans.rotation, 18f * Time.deltaTime);
			gScript.m_trans.position = m_pos;
			gScript.m_trans.rotation = sMR;
            

            // Because Lerp only approaches the target, iCount advances once the target is within
            // 10 units; this switches to the next node before arrival and keeps the motion
            // continuous.
            if (sD <= 10f)
            {
                switch (nodeProgression)
                {
                    case "forward":
                        iCount = Mathf.Min(iCount + 1, railList.Count - 1);
                        break;
                    case "backward":
                        iCount = Mathf.Max(iCount - 1, 0);
                        break;
                }
            }
            gScript.balance_ptr.position = gScript.m_trans.position;
        }
    }
}
