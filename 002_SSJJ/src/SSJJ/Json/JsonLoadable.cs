/*
 * Declares an empty marker attribute that carries no data.
 */
using System;
using UnityEngine;
using LitJson;

namespace SSJJ.Json
{
	public class JsonLoadable:Attribute
	{
	
	}
}
