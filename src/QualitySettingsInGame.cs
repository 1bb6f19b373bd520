/*
 * Picks a quality tier at start from the graphics memory in megabytes and applies the matching
 * quality level. For example, 768 MB falls in the Medium tier and selects level 3 in the project's
 * quality list.
 */
using UnityEngine;

public class QualitySettingsInGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(SystemInfo.graphicsMemorySize<=512){
			StaticVariables.mDeviceQuality =eDEVICEQUALITY.Low;
		}else if(SystemInfo.graphicsMemorySize<=1024){
			StaticVariables.mDeviceQuality =eDEVICEQUALITY.Medium;
		}else 
			StaticVariables.mDeviceQuality =eDEVICEQUALITY.HighEnd;
		
		SetQualitySettings ();
	}
	

	void SetQualitySettings(){
		switch (StaticVariables.mDeviceQuality) {
		case eDEVICEQUALITY.Low:
			QualitySettings.SetQualityLevel (0);
			break;
		case eDEVICEQUALITY.Medium:
			QualitySettings.SetQualityLevel (3);
			break;
		case eDEVICEQUALITY.HighEnd:
			QualitySettings.SetQualityLevel (5);
			break;
		}

	}
}
