using UnityEngine;

/// <summary>  
/// The probablity util.  
/// </summary>  
public class ProbabilityUtil
{
		public ProbabilityUtil ()
		{
		}

		/// <summary>  
		/// This fuction will be return true by the Probablty.  
		/// </summary>  
		/// <returns><c>true</c>, if o.k was ised, <c>false</c> otherwise.</returns>  
		/// <param name="probability">Probability.</param>  
		public static bool isOK (float probability)
		{
	
				if (Random.Range (0.0f, 1.0f) <= probability) {
						return true;
				} else {
						return false;
				}
		}
	
}
