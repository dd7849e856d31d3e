/*
 * Declares a lesson class with only an empty constructor.
 */
using UnityEngine;

public class ParentLession{
	public ParentLession(){

	}
}
