/*
 * Base for fields that push IAtractable bodies. Start resolves each structure's bodies to their
 * IAtractable components and registers the field with ActionEngine. A subclass computes an
 * influence for each structure and calls ApplyForce, which updates the inside list, fires enter
 * and exit hooks on each change and pushes the bodies while the influence is positive. On exit,
 * linked fields can take a structure over.
 */
using System.Collections.Generic;

using UnityEngine;

public abstract class ForceField : MonoBehaviour
{
	public float smooth;
	public ForceFieldType fieldType;
	public bool cut;
	public Vector3 influenceDirection;
	public Vector3 influenceRotation;
	public AtractableNode[] structures;
	[HideInInspector]
	public List<AtractableNode> inside;
	[HideInInspector]
	public new Transform transform;
	public Transform cameraPosition;
	public ForceField[] otherForceField;
	
	protected ForceField()
	{
	}
	
	public Vector3 position
	{
		get
		{
			return this.transform.position;
		}
		set
		{
			this.transform.position = value;
		}
	}
	
	public void Start()
	{
		// Initial capacity of 100. The list grows if more are added.
		this.inside = new List<AtractableNode>(100);
		for (int i = 0; i < this.structures.Length; i++)
		{
			this.structures[i].iAtractables = new IAtractable[this.structures[i].bodies.Length];
			for (int j = 0; j < this.structures[i].bodies.Length; j++)
			{
				// Each body needs an IAtractable component, because entries are later called
				// without a null check.
				this.structures[i].iAtractables[j] = (IAtractable)this.structures[i].bodies[j].GetComponent(typeof(IAtractable));
			}
		}
		ActionEngine.instance.attractors.Add(this);
	}
	
	public void ApplyForce(AtractableNode p_structure, float p_influence)
	{
		this.UpdateInsideList(p_structure, p_influence);
		if (p_influence > 0f)
		{
			for (int i = 0; i < p_structure.iAtractables.Length; i++)
			{
				// The push direction is converted from field space to world space on each call, so
				// rotating the field turns the push.
				p_structure.iAtractables[i].BeInfluenced(p_influence, this.transform.TransformDirection(this.influenceDirection), this.influenceRotation);
			}
		}
	}
	
	public void UpdateInsideList(AtractableNode p_structure, float p_influence)
	{
		// Hooks fire only on a change. The first positive influence adds the structure and calls
		// Entered, and the first non-positive one after that removes it and calls Exit.
		if (p_influence > 0f)
		{
			if (!this.inside.Contains(p_structure))
			{
				this.inside.Add(p_structure);
				this.Entered(p_structure);
				return;
			}
		}
		else if (this.inside.Contains(p_structure))
		{
			this.inside.Remove(p_structure);
			this.Exit(p_structure);
		}
	}
	
	public void Entered(AtractableNode p_structure)
	{
		for (int i = 0; i < p_structure.iAtractables.Length; i++)
		{
			p_structure.iAtractables[i].ForceFieldEnter(this);
		}
	}
	
	public void Exit(AtractableNode p_structure)
	{
		for (int i = 0; i < p_structure.iAtractables.Length; i++)
		{
			p_structure.iAtractables[i].ForceFieldExit(this);
		}
		// For each linked field that holds any of its own structures, the leaving structure is
		// added to it and entered there, so its bodies take on that field's settings.
		if (this.otherForceField != null)
		{
			int j = 0;
			while (j < this.otherForceField.Length)
			{
				for (int k = 0; k < this.otherForceField[j].structures.Length; k++)
				{
					if (this.otherForceField[j].inside.Contains(this.otherForceField[j].structures[k]))
					{
						this.otherForceField[j].inside.Add(p_structure);
						this.otherForceField[j].Entered(p_structure);
						break;
					}
				}
				j++;
			}
		}
	}
}
