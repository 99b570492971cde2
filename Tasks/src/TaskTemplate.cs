/*
 * A skeleton task whose validate and execute steps always succeed without doing anything; reading
 * TaskDescription throws NotSupportedException.
 */
using System;

namespace Tasks
{
	public class TaskTemplate : TaskBase
	{
		public bool Run(object invoer )
		{
			SetRunMethodOverload(1);
			return Validate() && Execute();
		}

		public override string TaskDescription
		{
			get
			{
				throw new System.NotSupportedException();
			}
		}

		protected override bool OnValidate(ref string errorTekst)
		{
			return true;
		}

		protected override bool OnExecute()
		{
			return true;
		}
	}
}
