using UnityEngine;

namespace Rewired {
    /// <summary>
    /// A Flight Pedals controller.
    /// </summary>
    public interface IFlightPedalsTemplate : IControllerTemplate {

		/// <summary>
		/// The left pedal axis.
		/// </summary>
		IControllerTemplateAxis leftPedal { get; }

		/// <summary>
		/// The right pedal axis.
		/// </summary>
		IControllerTemplateAxis rightPedal { get; }

		/// <summary>
		/// The slide axis.
		/// </summary>
		IControllerTemplateAxis slide { get; }

	}
}
