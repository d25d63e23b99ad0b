using System;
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
    /// <summary>
    /// Samples a random reachable point within maxDistance of the horse; the result is left
    /// unchanged when the horse is missing or every sample misses.
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/AI/Get Random Position")]
    public class GetRandomTargetPosition : SerializedAction, IStateMachineAction
    {
        [SerializeField]
        ObjectParameter horse;

        [SerializeField, AreaMask]
        int areaMask = NavMesh.AllAreas;

        [SerializeField]
        FloatParameter maxDistance = Mathf.Infinity;

        [SerializeField]
        IntParameter maxIterations = 20;

        [SerializeField]
        Vector3Parameter result = Vector3.zero;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            HorseAgent inputHorse = horse.Value as HorseAgent;
            if(inputHorse)
            {
                Vector3 position = inputHorse.cachedTransform.position;

                NavMeshHit hit;
                Vector3 destination = position + UnityEngine.Random.insideUnitSphere * maxDistance;

                int i = 0;
                // With the default infinite maxDistance, the sample can land anywhere on the mesh.
                NavMesh.SamplePosition(destination, out hit, maxDistance, areaMask);

                while(!hit.hit && i < maxIterations)
                {
                    destination = position + UnityEngine.Random.insideUnitSphere * maxDistance;
                    NavMesh.SamplePosition(destination, out hit, maxDistance, areaMask);
                    i++;
                }

                // If every try misses, hit.position is whatever the failed sample left there, not
                // a valid point, so it is not written.
                if(hit.hit)
                {
                    result.Value = hit.position;
                }
            }
        }
    }
}
