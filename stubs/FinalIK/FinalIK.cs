// Stand-in for the Final IK library (plain stand-in: components hold the solver data the code sets; no pose is solved).
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	[Serializable]
	public class IKEffector
	{
		public Transform target;
		public float positionWeight;
		public float rotationWeight;
	}

	[Serializable]
	public class IKConstraintBend
	{
		public float weight;
	}

	[Serializable]
	public class IKChain
	{
		public IKConstraintBend bendConstraint = new IKConstraintBend();
	}

	[Serializable]
	public class FullBodyBipedSolver
	{
		public IKEffector rightHandEffector = new IKEffector();
		public IKEffector leftHandEffector = new IKEffector();
		public IKChain rightArmChain = new IKChain();
		public IKChain leftArmChain = new IKChain();
	}

	[Serializable]
	public class LookAtSolver
	{
		public float IKPositionWeight;
	}

	public class FullBodyBipedIK : MonoBehaviour
	{
		public FullBodyBipedSolver solver = new FullBodyBipedSolver();
	}

	public class LookAtIK : MonoBehaviour
	{
		public LookAtSolver solver = new LookAtSolver();
	}
}
