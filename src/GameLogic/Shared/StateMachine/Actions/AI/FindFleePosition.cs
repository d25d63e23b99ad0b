/*
 * A state-machine action that, on state entry, picks a point for this object to flee to from the
 * current minigame's target horse and writes it to resultDestination. The point lies fleeDistance
 * beyond this object on the line from the horse, and is then turned until it lands on the
 * navigation mesh. With no minigame, or no horse agent, the result stays Vector3.zero and a
 * warning is logged.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Actions.GameObject;
using elbeRo.StateMachine.Parameters;
using elbeRo.Attributes;
using HorseHotel.GameLogic.Horses;
using UnityEngine.SceneManagement;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Shared/AI/Find flee position")]
    public class FindFleePosition : AbstractGameObjectAction
    {
        [SerializeField]
        FloatParameter fleeDistance;

        [SerializeField]
        Vector3Parameter resultDestination;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // Cleared first so that a missing target leaves zero rather than the previous state's
            // destination.
            resultDestination.Value = Vector3.zero;

            if(GameLogic.Minigames.MinigameRuntimeManager.Current)
            {
                HorseController target = GameLogic.Minigames.MinigameRuntimeManager.Current.Target as HorseController;
                if(target != null && target.Agent != null)
                {
                    resultDestination.Value = GetFleePosition(target.Agent.Transform.position);
                }
                else
                {
                    Debug.LogWarning("No target to flee from!");
                }
            }
            else
            {
                Debug.LogWarning("No current minigame runtime, cannot find a target to flee from!");
            }
        }

        /// <summary>
        /// Aims fleeDistance straight away from fleeFrom. If that point is off the mesh, it keeps
        /// turning the point about this object, adding 10 more degrees on each pass.
        /// </summary>
        Vector3 GetFleePosition(Vector3 fleeFrom)
        {
            Vector3 fleeFromPosition = GameObject.transform.position;
            // Example: object at (0,0,0), horse at (3,0,4) and fleeDistance 10 give direction
            // (-0.6,0,-0.8) and fleeTo (-6,0,-8).
            Vector3 fleeTo = fleeFromPosition + (fleeFromPosition - fleeFrom).normalized * fleeDistance.Value;

            NavMeshHit hit;
            int rotation = 0;
            int iterations = 0;
            // Samples within 1 unit on all areas. The turn grows by 10 degrees per pass and is
            // applied to the already turned offset, so after three passes the point has turned
            // 10+20+30 = 60 degrees.
            while(!NavMesh.SamplePosition(fleeTo, out hit, 1f, NavMesh.AllAreas) && iterations < 20)
            {
                rotation += 10;
                fleeTo = fleeFromPosition + Quaternion.AngleAxis(rotation, Vector3.up) * (fleeTo - fleeFromPosition);
                Debug.DrawLine(fleeFromPosition, fleeTo, Color.yellow, 5f);
                iterations++;
            }

            // Fewer than 20 iterations means a sample succeeded and hit holds the mesh point. At
            // 20, the last turned point is returned unsnapped and drawn red.
            Vector3 position = Vector3.zero;
            // Check for 20 iterations (!!)
            if(iterations < 20)
            {
                position = hit.position;
                Debug.DrawLine(fleeFromPosition, position, Color.green, 5f);
            }
            else
            {
                position = fleeTo;
                Debug.DrawLine(fleeFromPosition, fleeTo, Color.red, 5f);
            }

            return position;
        }
    }
}
