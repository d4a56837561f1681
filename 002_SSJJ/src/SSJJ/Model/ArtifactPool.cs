/*
 * Named pool whose shopid_count dictionary maps each int key to an int count.
 */
using System;
using System.Collections.Generic;

namespace SSJJ.Model
{
	public class ArtifactPool
	{
		public int id = 0;

		public String name = "";

		public Dictionary<int,int> shopid_count = new Dictionary<int,int>();
	}
}
