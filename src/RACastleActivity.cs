using UnityEngine;
using Telletia.Unity.Common;

public class RACastleActivity : AbstractRAActivity<IUserInterfaceRACastle> {

	/// <summary>
	/// The name.
	/// </summary>
	private const string Name = "RACastleActivity";

	/// <summary>
	/// The name of the model scene.
	/// </summary>
	private const string ModelName = "CastleModel";

	/// <summary>
	/// The name of the term of the calibration instructions.
	/// </summary>
	private const string TermCalibration = "ra_calibration_tutorial";

	/// <summary>
	/// The name of the term of the AR instructions.
	/// </summary>
	private const string TermRA = "raCastle_tutorial";


	/// <summary>
	/// Gets the name of the model scene.
	/// </summary>
	/// <value>The name of the model scene.</value>
	protected override string ModelSceneName {
		get {
			return ModelName;
		}
	}

	/// <summary>
	/// Gets the name of the scene.
	/// </summary>
	/// <value>The name of the scene.</value>
	protected override string SceneName {
		get {
			return Name;
		}
	}

	/// <summary>
	/// Gets the term of the instructions calibration.
	/// </summary>
	/// <value>The term instructions calibration.</value>
	protected override string TermInstructionsCalibration {
		get {
			return TermCalibration;
		}
	}

	/// <summary>
	/// Gets the term of the instructions A.
	/// </summary>
	/// <value>The term instructions RA.</value>
	protected override string TermInstructionsRA {
		get {
			return TermRA;
		}
	}
}
