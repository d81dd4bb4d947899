/*
 * Loads the racing line for a chosen venue, surface, layout and distance from path components in
 * the scene, and works out the heading runners start on. retrieveCourse first stores the id and
 * weather, because dynamicRetrieval assigns courseModel repeatedly and that property's setter
 * reads both to attach sky and rain effects. It then sets the turn flag through getInverseFlag and
 * walks a per-venue table. The table picks the main path, an optional extension path, the entry
 * row, a tail index and a spread distance. It ends by defaulting spread to 800 and calling
 * getInitialRotation, which reads the first segment of whichever path the start lies on. Results
 * are exposed through plain properties that other code reads after the call, and nothing clears
 * them between calls.
 */
using UnityEngine;

/// <summary>
/// A scene component. An instance keeps whatever the latest retrieveCourse call left in its fields,
/// plus anything earlier calls set that the latest branch did not overwrite.
/// </summary>
public class RaceCourses : MonoBehaviour
{
	/// <summary>
	/// Name of the venue model found in the scene by dynamicRetrieval, or "error" when none was
	/// found. It comes from the scene, not from the track id.
	/// </summary>
	private string _track;
	/// <summary>
	/// Main racing line, one row per point. getInitialRotation reads column 0 as x and column 1 as
	/// y.
	/// </summary>
	private float[,] _course;
	/// <summary>
	/// Separate starting path for distances that need one. It stays null on a fresh instance until
	/// a branch sets it, and while it is non-null it decides the starting heading.
	/// </summary>
	private float[,] _courseExtension;
	/// <summary>
	/// Row of _course used by the chosen distance. When there is no extension, this row and the
	/// next one must both exist, because getInitialRotation reads both.
	/// </summary>
	private uint _courseEntryIndex;
	/// <summary>
	/// Set only next to an extension in the tables below. Where one extension serves several
	/// distances, shorter races get the larger value: Niigata outer 1400, 1600 and 1800 get 3, 2
	/// and 1 on the same path.
	/// </summary>
	private uint _tailEntryIndex;
	/// <summary>
	/// Starting heading in degrees, written only by getInitialRotation.
	/// </summary>
	private float _initialDirection;
	/// <summary>
	/// True when getInverseFlag does not list the id, except that Tokyo forces it to false.
	/// </summary>
	private bool _inverse;
	/// <summary>
	/// Zero until a branch sets it. retrieveCourse replaces a zero with 800 just before it computes
	/// the heading.
	/// </summary>
	private int _spreadDistance;
	/// <summary>
	/// Last result of GameObject.Find in dynamicRetrieval. Its private setter attaches weather
	/// components whenever it receives a non-null object.
	/// </summary>
	private GameObject _courseModel;
	/// <summary>
	/// Starts at 1000. Nothing in this class changes it except its own setter.
	/// </summary>
	private int _courseLength = 1000;
	/// <summary>
	/// The branch comments pair 0 with turf and 1 with dirt. The Meydan branch tests for 2.
	/// </summary>
	private int _terrain;
	/// <summary>
	/// Copied from retrieveCourse's argument so the courseModel setter can pick mirroring by id.
	/// </summary>
	private int trackID;
	/// <summary>
	/// Copied from retrieveCourse's argument for the courseModel setter. That setter replaces it
	/// with 3 when the id is 11.
	/// </summary>
	private int weather;
	
	/// <summary>
	/// Empty. State comes from the field initialisers and from retrieveCourse.
	/// </summary>
	public RaceCourses ()
	{
		
	}

	/// <summary>
	/// type separates layouts where a venue has two (0 inner or straight, 1 outer, per the branch
	/// comments), and is ignored elsewhere. meters must equal a listed value exactly; any other
	/// value loads the main path but leaves the entry index, extension and tail at earlier values,
	/// which are 0 and null on a fresh instance.
	/// </summary>
	public void retrieveCourse(int track_id, int terrain, int meters, int type = 0, int weather = 0)
	{
		// trackID and weather have to be stored before dynamicRetrieval runs: each courseModel
		// assignment inside it runs the setter, which reads both to configure Sky.
		trackID = track_id;
		this.weather = weather;
		
		// The name returned comes from whichever venue model exists in the scene, so it can
		// disagree with track_id.
		track = dynamicRetrieval ();
		
		// Inside this method, a bare terrain means the parameter, which shadows the property. Only
		// this.terrain reaches the property.
		this.terrain = terrain;
		// Every id this switch does not list gets true, so this must run before the Tokyo branch
		// overrides it.
		inverse = getInverseFlag (track_id);
		
		// Since the sim was written with a Right-Turn assumption, these do not need to mirror
		
		//* Tokyo
		if (track_id == 4) {
			
			// Id 4 is not in getInverseFlag's list, so the flag arrives as true and has to be
			// cleared here.
			inverse = false;
			
			// Tokyo Turf
			if (terrain == 0) {
				// Every path load follows this pattern. The named object must be active in the
				// scene, or GameObject.Find returns null and the chained GetComponent call throws.
				course = GameObject.Find ("tokyoGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 525;
				// A distance not listed here, such as 1500, matches no case, so courseEntryIndex
				// keeps whatever value it held before.
				if (meters == 1400)
					courseEntryIndex = 44;
				else if (meters == 1600) {
					// With an extension set, getInitialRotation takes the heading from the
					// extension's first two rows instead of from row 43 of the main path.
					courseEntryIndex = 43;
					courseExtension = GameObject.Find ("tokyoGrass1600").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1800) {
					courseEntryIndex = 33;
					courseExtension = GameObject.Find ("tokyoGrass1800").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2000) {
					courseEntryIndex = 41;
					courseExtension = GameObject.Find ("tokyoGrass2000").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2300)
					courseEntryIndex = 104;
				else if (meters == 2400)
					courseEntryIndex = 103;
				else if (meters == 2500)
					courseEntryIndex = 102;
				else if (meters == 2600) {
					// 2300, 2400 and 2500 step the entry back one row per 100 m (104, 103, 102).
					// 2600 continues to 101 but also loads an extension, so its heading comes from
					// that extension.
					courseEntryIndex = 101;
					courseExtension = GameObject.Find ("tokyoGrass2600").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 3400)
					courseEntryIndex = 45;
					
			} else if (terrain == 1) { 
				// The dirt course has its own main path and spread distance, independent of the
				// turf values above.
				course = GameObject.Find ("tokyoDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 500;
				if (meters == 1200)
					courseEntryIndex = 3;
				else if (meters == 1300)
					courseEntryIndex = 2;
				else if (meters == 1400)
					courseEntryIndex = 119;
				else if (meters == 1600) {
					courseEntryIndex = 0;
					courseExtension = GameObject.Find ("tokyoDirt1600").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2100) 
					courseEntryIndex = 64;
				else if (meters == 2400) {
					courseEntryIndex = 61;
					courseExtension = GameObject.Find ("tokyoDirt2400").GetComponent<VectorCourse> ().retrievePath ();
				}
			}
		}
		
		//* Hakodate
		else if (track_id == 1) {
			
			// Hakodate Turf
			if (terrain == 0) {
				// Hakodate turf uses spread 260, the same value its dirt branch sets.
				course = GameObject.Find ("hakodateGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 260;
				if (meters == 1000)
					courseEntryIndex = 1;
				else if (meters == 1200) {
					courseEntryIndex = 2;
					courseExtension = GameObject.Find ("hakodateGrass1200").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1700)
					courseEntryIndex = 83;
				else if (meters == 1800)
					courseEntryIndex = 82;
				else if (meters == 2000) {
					// 2000 starts from the same entry row as 1700 (83) but adds an extension, so
					// its heading comes from the extension.
					courseEntryIndex = 83;
					courseExtension = GameObject.Find ("hakodateGrass2000").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2600)
					courseEntryIndex = 2;			
					
			} else if (terrain == 1) { 
				
				// Hakodate Dirt
				course = GameObject.Find ("hakodateDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 260;
				if (meters == 1000)
					courseEntryIndex = 137;
				else if (meters == 1700)
					courseEntryIndex = 68;
				else if (meters == 2400)
					courseEntryIndex = 1;
			}
		}
		
		//* Niigata
		else if (track_id == 3) {
			
			// Niigata Turf
			if (terrain == 0) {
				// Both Niigata turf layouts share one main path. type only changes the spread and
				// the entry data, and a type other than 0 or 1 leaves them unchanged.
				course = GameObject.Find ("niigataGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				
				if (type == 0) { // Straight
					
					// The straight layout uses spread 360. The outer layout below uses 660.
					spreadDistance = 360;
					
					if (meters == 1000) {
						courseEntryIndex = 66;
						courseExtension = GameObject.Find ("niigataGrass1000str").GetComponent<VectorCourse> ().retrievePath ();
					} else if (meters == 1200)
						courseEntryIndex = 117;
					else if (meters == 1400) {
						courseEntryIndex = 1;
						courseExtension = GameObject.Find ("niigataGrass1400in").GetComponent<VectorCourse> ().retrievePath ();
					} else if (meters == 2000)
						courseEntryIndex = 57;
					else if (meters == 2200) {
						courseEntryIndex = 66;
						courseExtension = GameObject.Find ("niigataGrass2200in").GetComponent<VectorCourse> ().retrievePath ();
					} else if (meters == 2400) {
						courseEntryIndex = 66;
						courseExtension = GameObject.Find ("niigataGrass2400in").GetComponent<VectorCourse> ().retrievePath ();
					}	
										
				} else if (type == 1) { // Outer
					
					spreadDistance = 660;
					
					if (meters == 1400) {
						// 1400 through 2000 all use entry 66 on niigataGrass2000out. The tail
						// index drops from 3 to 1 as the distance rises from 1400 to 1800.
						courseEntryIndex = 66;
						courseExtension = GameObject.Find ("niigataGrass2000out").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 3;
					} else if (meters == 1600) {
						courseEntryIndex = 66;
						courseExtension = GameObject.Find ("niigataGrass2000out").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 2;
					} else if (meters == 1800) {
						courseEntryIndex = 66;
						courseExtension = GameObject.Find ("niigataGrass2000out").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 1;
					} else if (meters == 2000) {
						// 2000 sets no tail index, so it keeps an earlier value: 0 on a fresh
						// instance.
						courseEntryIndex = 66;
						courseExtension = GameObject.Find ("niigataGrass2000out").GetComponent<VectorCourse> ().retrievePath ();
					}	else if (meters == 3000 || meters == 3200) {
						// 3000 and 3200 share niigataGrass3200out. Only 3000 sets a tail index,
						// which is 1.
						courseEntryIndex = 66;
						if (meters == 3000) {
							courseExtension = GameObject.Find ("niigataGrass3200out").GetComponent<VectorCourse> ().retrievePath ();
							tailEntryIndex = 1;
						} else if (meters == 3200) {
							courseExtension = GameObject.Find ("niigataGrass3200out").GetComponent<VectorCourse> ().retrievePath ();
						}
					}
					
					
				}
			}
			
			// Niigata Dirt
			else if (terrain == 1) {
				
				// Niigata dirt uses spread 350 and loads an extension only for 1200.
				course = GameObject.Find ("niigataDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 350;
				
				if (meters == 1000)
					courseEntryIndex = 131;
				else if (meters == 1200) {
					courseEntryIndex = 0;
					courseExtension = GameObject.Find ("niigataDirt1200").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1700)
					courseEntryIndex = 65;
				else if (meters == 1800)
					courseEntryIndex = 64;
				else if (meters == 2500)
					courseEntryIndex = 132;		
					
			}
		}
		
		//* Nakayama
		else if (track_id == 5) {
			// Here type chooses between two different main paths, nakayamaGrassMain and
			// nakayamaGrassMainOut, and not just different entry rows.
			if (terrain == 0) {
				
				if (type == 0) { // Inner
					course = GameObject.Find ("nakayamaGrassMain").GetComponent<VectorCourse> ().retrievePath ();
					spreadDistance = 310;
					if (meters == 1000) 
						courseEntryIndex = 2;
					else if (meters == 1400) {
						courseEntryIndex = 137;
						courseExtension = GameObject.Find ("nakayamaGrass1400in").GetComponent<VectorCourse> ().retrievePath ();
					} else if (meters == 1800)
						courseEntryIndex = 83;
					else if (meters == 2000) {
						courseEntryIndex = 83;
						courseExtension = GameObject.Find ("nakayamaGrass2000in").GetComponent<VectorCourse> ().retrievePath ();
					} else if (meters == 2500) {
						courseEntryIndex = 29;
						courseExtension = GameObject.Find ("nakayamaGrass2500").GetComponent<VectorCourse> ().retrievePath ();
					}	else if (meters == 3200) {
						courseEntryIndex = 29;
						courseExtension = GameObject.Find ("nakayamaGrass3200outin").GetComponent<VectorCourse> ().retrievePath ();
					}	else if (meters == 3600)
						courseEntryIndex = 81;
						
				} else if (type == 1) { // Outer
					// The outer layout has its own main path, so its entry rows index that path
					// and not the inner one.
					course = GameObject.Find ("nakayamaGrassMainOut").GetComponent<VectorCourse> ().retrievePath ();
					spreadDistance = 310;
					if (meters == 1200)
						courseEntryIndex = 42;
					else if (meters == 1600) {
						courseEntryIndex = 4;
						courseExtension = GameObject.Find ("nakayamaGrass1600out").GetComponent<VectorCourse> ().retrievePath ();
					} else if (meters == 2200) {
						courseEntryIndex = 156;
						courseExtension = GameObject.Find ("nakayamaGrass2200out").GetComponent<VectorCourse> ().retrievePath ();
					}	else if (meters == 2600)
						courseEntryIndex = 91;
					else if (meters == 4000)
						courseEntryIndex = 151;
						
				}
				
			} else if (terrain == 1) {
			
				// Nakayama dirt sets no spread distance. If the field is still 0, the end of
				// retrieveCourse sets it to 800.
				course = GameObject.Find ("nakayamaDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				
				if (meters == 1000)
					courseEntryIndex = 0;
				else if (meters == 1200) {
					courseEntryIndex = 138;
					courseExtension = GameObject.Find ("nakayamaDirt1200").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1700)
					courseEntryIndex = 72;
				else if (meters == 1800)
					courseEntryIndex = 57;
				else if (meters == 2400)
					courseEntryIndex = 1;
				else if (meters == 2500)
					courseEntryIndex = 130;
			}
		}
		
		//* Hanshin
		else if (track_id == 8) {
			
			if (terrain == 0) {
				
				if (type == 0) { // Inner
					// As at Nakayama, the two Hanshin turf layouts load separate main paths, with
					// spreads of 360 (inner) and 470 (outer).
					course = GameObject.Find ("hanshinGrassMain").GetComponent<VectorCourse> ().retrievePath ();
					spreadDistance = 360;
					if (meters == 1200)
						courseEntryIndex = 58;
					else if (meters == 1400) {
						courseEntryIndex = 57;
						courseExtension = GameObject.Find ("hanshinGrass1400in").GetComponent<VectorCourse> ().retrievePath ();
					} else if (meters == 2000)
						courseEntryIndex = 151;
					else if (meters == 2200) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("hanshinGrass2200in").GetComponent<VectorCourse> ().retrievePath ();
					}	else if (meters == 3000) 
						courseEntryIndex = 57;
					else if (meters == 3200) {
						courseEntryIndex = 152;
						courseExtension = GameObject.Find ("hanshinGrass3200outin").GetComponent<VectorCourse> ().retrievePath ();
					}
					
				} else if (type == 1) { // Outer
					course = GameObject.Find ("hanshinGrassMainOut").GetComponent<VectorCourse> ().retrievePath ();
					// Outer 1400 and 1600 use neighbouring rows 59 and 58 with no extension.
					spreadDistance = 470;
					if (meters == 1400) {
						courseEntryIndex = 59;
					} else if (meters == 1600) {
						courseEntryIndex = 58;
					} else if (meters == 1800) {
						courseEntryIndex = 55;
						courseExtension = GameObject.Find ("hanshinGrass1800out").GetComponent<VectorCourse> ().retrievePath ();
					} else if (meters == 2400)
						courseEntryIndex = 159;
					else if (meters == 2600) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("hanshinGrass2600out").GetComponent<VectorCourse> ().retrievePath ();
					}
					
				}
				
			} else if (terrain == 1) {
			
				// Dirt 1200 and 1400 both enter at row 55. Only 1400 adds an extension, which
				// gives it a different starting heading.
				course = GameObject.Find ("hanshinDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 350;
				
				if (meters == 1200)
					courseEntryIndex = 55;
				else if (meters == 1400) {
					courseEntryIndex = 55;
					courseExtension = GameObject.Find ("hanshinDirt1400").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1800)
					courseEntryIndex = 149;
				else if (meters == 2000) {
					courseEntryIndex = 0;
					courseExtension = GameObject.Find ("hanshinDirt2000").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2600)
					courseEntryIndex = 57;
			}
		}
		
		//* Kyoto
		else if (track_id == 7) {
			
			if (terrain == 0) {
				
				if (type == 0) { // Inner
					
					// Kyoto inner uses spread 330 and outer uses 400, each with its own main path.
					spreadDistance = 330;
					course = GameObject.Find ("kyotoGrassMain").GetComponent<VectorCourse> ().retrievePath ();
					
					if (meters == 1100)
						courseEntryIndex = 104;
					else if (meters == 1200)
						courseEntryIndex = 103;
					else if (meters == 1400) {
						// 1400 and 1600 share kyotoGrass1600in at entry 102, with tail 1 for the
						// shorter race and 0 for the longer one.
						courseEntryIndex = 102;
						courseExtension = GameObject.Find ("kyotoGrass1600in").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 1;
					} else if (meters == 1600) {
						courseEntryIndex = 102;
						courseExtension = GameObject.Find ("kyotoGrass1600in").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 2000) 
						courseEntryIndex = 244;
											
				} else if (type == 1) { // Outer
					
					course = GameObject.Find ("kyotoGrassMainOut").GetComponent<VectorCourse> ().retrievePath ();
					spreadDistance = 400;
					
					if (meters == 1400) {
						// 1400, 1600 and 1800 all enter at 108. Only 1600 and 1800 share
						// kyotoGrass1800out, with tails 1 and 0.
						courseEntryIndex = 108;
					} else if (meters == 1600) {
						courseEntryIndex = 108;
						courseExtension = GameObject.Find ("kyotoGrass1800out").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 1;
					} else if (meters == 1800) {
						courseEntryIndex = 108;
						courseExtension = GameObject.Find ("kyotoGrass1800out").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 2000) {
						courseEntryIndex = 6;
					} else if (meters == 2200) {
						courseEntryIndex = 4;
					} else if (meters == 2400) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("kyotoGrass2400out").GetComponent<VectorCourse> ().retrievePath ();
					} else if (meters == 3000) {
						courseEntryIndex = 112;
					} else if (meters == 3200) {
						courseEntryIndex = 110;
					}
				}
				
			} else if (terrain == 1) {
			
				// Kyoto dirt 1200 and 1400 both use row 79, and 1400 adds an extension.
				course = GameObject.Find ("kyotoDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 330;
				
				if (meters == 1000)
					courseEntryIndex = 81;
				else if (meters == 1100)
					courseEntryIndex = 80;
				else if (meters == 1200)
					courseEntryIndex = 79;
				else if (meters == 1400) {
					courseEntryIndex = 79;
					courseExtension = GameObject.Find ("kyotoDirt1400").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1800)
					courseEntryIndex = 200;
				else if (meters == 1900)
					courseEntryIndex = 199;
				else if (meters == 2600)
					courseEntryIndex = 81;
			}
		}
		
		//* Sapporo
		else if (track_id == 0) {
			if (terrain == 0) {
				
				// Sapporo turf 1800 and 2000 both use entry 100, and 2000 adds an extension.
				course = GameObject.Find ("sapporoGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 270;
				
				if (meters == 1000)
					courseEntryIndex = 0;
				else if (meters == 1200) {
					courseEntryIndex = 2;
					courseExtension = GameObject.Find ("sapporoGrass1200").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1500) {
					courseEntryIndex = 160;
					courseExtension = GameObject.Find ("sapporoGrass1500").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1800)
					courseEntryIndex = 100;
				else if (meters == 2000) {
					courseEntryIndex = 100;
					courseExtension = GameObject.Find ("sapporoGrass2000").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2600)
					courseEntryIndex = 1;				
					
			} else if (terrain == 1) {
			
				course = GameObject.Find ("sapporoDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 260;
				
				if (meters == 1000)
					courseEntryIndex = 0;
				else if (meters == 1700)
					courseEntryIndex = 99;
				else if (meters == 2400)
					courseEntryIndex = 2;
			}
		}
		
		//* Chukyo
		else if (track_id == 6) {
			
			
			if (terrain == 0) {
				// Chukyo turf and dirt both use spread 310.
				course = GameObject.Find ("chukyoGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 310;
				if (meters == 1200)
					courseEntryIndex = 165;
				else if (meters == 1300)
					courseEntryIndex = 163;
				else if (meters == 1400) {
					courseEntryIndex = 160;
					courseExtension = GameObject.Find ("chukyoGrass1400").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1600) {
					courseEntryIndex = 140;
					courseExtension = GameObject.Find ("chukyoGrass1600").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2000) {
					courseEntryIndex = 85;
				} else if (meters == 2200) {
					courseEntryIndex = 85;
					courseExtension = GameObject.Find ("chukyoGrass2200").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 3000) {
					courseEntryIndex = 164;
				}				
			} else if (terrain == 1) {
				course = GameObject.Find ("chukyoDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 310;
				if (meters == 1200)
					courseEntryIndex = 137;
				else if (meters == 1400) {
					courseEntryIndex = 1;
					courseExtension = GameObject.Find ("chukyoDirt1400").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1800)
					courseEntryIndex = 72;
				else if (meters == 1900)
					courseEntryIndex = 71;
				else if (meters == 2500)
					courseEntryIndex = 139;
			}
		}
		
		//* Fukushima
		else if (track_id == 2) {
			if (terrain == 0) {
				
				// Fukushima turf 1000 and 1200 share entry 0, and 1200 adds an extension.
				course = GameObject.Find ("fukushimaGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 300;
				
				if (meters == 1000)
					courseEntryIndex = 0;
				else if (meters == 1200) {
					courseEntryIndex = 0;
					courseExtension = GameObject.Find ("fukushimaGrass1200").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1700)
					courseEntryIndex = 83;
				else if (meters == 1800)
					courseEntryIndex = 82;
				else if (meters == 2000) {
					courseEntryIndex = 82;
					courseExtension = GameObject.Find ("fukushimaGrass2000").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2600)
					courseEntryIndex = 1;				
					
			} else if (terrain == 1) {
			
				// The dirt distances include 1150, which adds an extension on the same entry row
				// as 1000.
				course = GameObject.Find ("fukushimaDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 300;
				
				if (meters == 1000)
					courseEntryIndex = 0;
				else if (meters == 1150) {
					courseEntryIndex = 0;
					courseExtension = GameObject.Find ("fukushimaDirt1150").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1700)
					courseEntryIndex = 72;
				else if (meters == 2400)
					courseEntryIndex = 1;
			}
		}
		
		//* Kokura
		else if (track_id == 9) {
			if (terrain == 0) {
				
				// Kokura uses spread 290 for both surfaces.
				course = GameObject.Find ("kokuraGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 290;
				
				if (meters == 1000)
					courseEntryIndex = 2;
				else if (meters == 1200) {
					courseEntryIndex = 1;
					courseExtension = GameObject.Find ("kokuraGrass1200").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1700)
					courseEntryIndex = 84;
				else if (meters == 1800)
					courseEntryIndex = 83;
				else if (meters == 2000) {
					courseEntryIndex = 80;
					courseExtension = GameObject.Find ("kokuraGrass2000").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2600)
					courseEntryIndex = 3;				
					
			} else if (terrain == 1) {
			
				course = GameObject.Find ("kokuraDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 290;
				
				if (meters == 1000)
					courseEntryIndex = 140;
				else if (meters == 1700)
					courseEntryIndex = 72;
				else if (meters == 2400)
					courseEntryIndex = 0;
			}
		}
		
		//* Meydan
		else if (track_id == 11) {
			
			if (this.terrain == 2) {
				
				course = GameObject.Find ("meydanDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				spreadDistance = 400;
				this.terrain = 2;				
							
			}
		}
		
		//* Longchamp
		else if (track_id == 12) {
			
			// Longchamp loads one main path with no surface or distance check, and leaves the
			// entry row unchanged.
			course = GameObject.Find ("longChampGrassMain").GetComponent<VectorCourse> ().retrievePath ();
			spreadDistance = 533;
					
		}
		
		//* Oi
		else if (track_id == 14 || track_id == 15) {
			
			// Ids 14 and 15 load the same path. They differ only in the courseModel setter, which
			// mirrors for 15. No spread is set, so 800 applies on a fresh instance.
			course = GameObject.Find ("oiDirtMain").GetComponent<VectorCourse> ().retrievePath ();
			
			if (meters == 1200)
				courseEntryIndex = 45;
			else if (meters == 1400) {
				courseEntryIndex = 34;
				courseExtension = GameObject.Find ("oiDirt1400").GetComponent<VectorCourse> ().retrievePath ();
			} else if (meters == 1500)
				courseEntryIndex = 1;
			else if (meters == 1800)
				courseEntryIndex = 91;
			else if (meters == 2000)
				courseEntryIndex = 88;
					
		}

		//* Morioka
		else if (track_id == 18) {
			
			// 1200 and 1600 share moriokaDirt1600 at entry 1, with tail 4 for 1200 and 0 for 1600.
			course = GameObject.Find ("moriokaDirtMain").GetComponent<VectorCourse> ().retrievePath ();
			
			if (meters == 1200) {
				courseEntryIndex = 1;
				courseExtension = GameObject.Find ("moriokaDirt1600").GetComponent<VectorCourse> ().retrievePath ();
				tailEntryIndex = 4;
			} else if (meters == 1600) {
				courseEntryIndex = 1;
				courseExtension = GameObject.Find ("moriokaDirt1600").GetComponent<VectorCourse> ().retrievePath ();
				tailEntryIndex = 0;
			} else if (meters == 1800)
				courseEntryIndex = 54;
			else if (meters == 2000) {
				courseEntryIndex = 54;
				courseExtension = GameObject.Find ("moriokaDirt2000").GetComponent<VectorCourse> ().retrievePath ();
			}				
					
		}

		//* Kawasaki: Setting Starting Points
		else if (track_id == 16 || track_id == 17) {
			
			// Ids 16 and 17 share geometry. getInverseFlag lists both, so inverse is false for
			// each.
			course = GameObject.Find ("kawasakiDirtMain").GetComponent<VectorCourse> ().retrievePath ();
			
			if (meters == 1600) {
				courseEntryIndex = 36;
				courseExtension = GameObject.Find ("kawasakiDirt1600").GetComponent<VectorCourse> ().retrievePath ();
			} else if (meters == 2100)
				courseEntryIndex = 80;			
					
		}

		//* Urawa
		else if (track_id == 19) {
			
			// Urawa has only two distances and never loads an extension.
			course = GameObject.Find ("urawaDirtMain").GetComponent<VectorCourse> ().retrievePath ();
			
			if (meters == 1400)
				courseEntryIndex = 39;
			else if (meters == 2000)
				courseEntryIndex = 87;			
					
		}

		//* Funabashi
		else if (track_id == 13) {
			
			// Funabashi 1600 and 1800 use neighbouring rows 35 and 34, and 1800 adds an extension.
			course = GameObject.Find ("funabashiDirtMain").GetComponent<VectorCourse> ().retrievePath ();
			
			if (meters == 1600)
				courseEntryIndex = 35;
			else if (meters == 1800) {
				courseEntryIndex = 34;
				courseExtension = GameObject.Find ("funabashiDirt1800").GetComponent<VectorCourse> ().retrievePath ();
			} else if (meters == 2400)
				courseEntryIndex = 65;			
					
		}
		
		
		//* Seoul
		else if (track_id == 20 || track_id == 23) {
			
			terrain = 1;
			
			// Both layouts load seoulDirtMain. type only chooses which distances and entry rows
			// are valid.
			if (type == 1) { // Outer
				course = GameObject.Find ("seoulDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				if (meters == 1000) {
					courseEntryIndex = 26;
					courseExtension = GameObject.Find ("seoulDirt1000").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 1200) {
					courseEntryIndex = 65;
				} else if (meters == 1400) {
					courseEntryIndex = 65;
					courseExtension = GameObject.Find ("seoulDirt1400").GetComponent<VectorCourse> ().retrievePath ();
				} else if (meters == 2300) {
					courseEntryIndex = 34;
					courseExtension = GameObject.Find ("seoulDirt2300").GetComponent<VectorCourse> ().retrievePath ();
				}
				
			} else if (type == 0) { // Inner
				
				course = GameObject.Find ("seoulDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				
				// 1700, 1800 and 1900 share seoulDirt1900 at entry 35, with tails 2, 1 and 0 as
				// the distance grows.
				if (meters == 1700) {
					courseEntryIndex = 35;
					courseExtension = GameObject.Find ("seoulDirt1900").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 2;
				} else if (meters == 1800) {
					courseEntryIndex = 35;
					courseExtension = GameObject.Find ("seoulDirt1900").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 1;
				} else if (meters == 1900) {
					courseEntryIndex = 35;
					courseExtension = GameObject.Find ("seoulDirt1900").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
				
			}
		}
		
		
		//* Jeju
		else if (track_id == 22 || track_id == 25) {
			
			// Jeju lists distances from 200 m. 200 and 400 share entry 66, and 1000 and 1200 share
			// entry 34, with only 400 and 1200 adding an extension.
			course = GameObject.Find ("jejuGrassMain").GetComponent<VectorCourse> ().retrievePath ();
			
			if (meters == 200)
				courseEntryIndex = 66;
			else if (meters == 400) {
				courseEntryIndex = 66;
				courseExtension = GameObject.Find ("jejuGrass400").GetComponent<VectorCourse> ().retrievePath ();
			} else if (meters == 600)
				courseEntryIndex = 44;
			else if (meters == 800)
				courseEntryIndex = 37;
			else if (meters == 1000)
				courseEntryIndex = 34;
			else if (meters == 1200) {
				courseEntryIndex = 34;
				courseExtension = GameObject.Find ("jejuGrass1200").GetComponent<VectorCourse> ().retrievePath ();
			} else if (meters == 1400)
				courseEntryIndex = 9;
			
		} 
		
		
		//* Pusan
		else if (track_id == 21 || track_id == 24) {
			
			// Pusan uses one main path for every listed distance and sets no spread, so 800
			// applies on a fresh instance.
			course = GameObject.Find ("pusanGrassMain").GetComponent<VectorCourse> ().retrievePath ();
			
			if (meters == 1000) {
				courseEntryIndex = 44;
				courseExtension = GameObject.Find ("pusanGrass1000").GetComponent<VectorCourse> ().retrievePath ();
			} else if (meters == 1200)
				courseEntryIndex = 37;
			else if (meters == 1300)
				courseEntryIndex = 36;
			else if (meters == 1400)
				courseEntryIndex = 35;
			else if (meters == 1500) { // Extended from 1400 by 100m up
				// 1500 and 1600 share pusanGrass1600 at entry 35. 1500 sets tail 1, while 1600
				// sets none and keeps the earlier value.
				courseEntryIndex = 35;
				courseExtension = GameObject.Find ("pusanGrass1600").GetComponent<VectorCourse> ().retrievePath ();
				tailEntryIndex = 1;
			}
			
			else if (meters == 1600) {
				courseEntryIndex = 35;
				courseExtension = GameObject.Find ("pusanGrass1600").GetComponent<VectorCourse> ().retrievePath ();
			} else if (meters == 1800) {
				courseEntryIndex = 66;
				courseExtension = GameObject.Find ("pusanGrass1800").GetComponent<VectorCourse> ().retrievePath ();
			} else if (meters == 1900) { // Extended from 1800 by 100m up
				// 1900 and 2000 share pusanGrass2000 at entry 38, with tails 1 and 0.
				courseEntryIndex = 38;
				courseExtension = GameObject.Find ("pusanGrass2000").GetComponent<VectorCourse> ().retrievePath ();
				tailEntryIndex = 1;
			}

			else if (meters == 2000) {
				courseEntryIndex = 38;
				courseExtension = GameObject.Find ("pusanGrass2000").GetComponent<VectorCourse> ().retrievePath ();
				tailEntryIndex = 0;
			}

		}
		
		//* Santaanita
		else if (track_id == 26) {
			
			// Santa Anita lists one distance per surface, 2414 on turf and 2011 on dirt, and each
			// has its own extension with tail 0.
			if (terrain == 0) {
				course = GameObject.Find ("santaanitaGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				if (meters == 2414) {
					courseEntryIndex = 65;
					courseExtension = GameObject.Find ("santaanitaGrass2400").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
			} else if (terrain == 1) {
				course = GameObject.Find ("santaanitaDirtMain").GetComponent<VectorCourse> ().retrievePath ();
				if (meters == 2011) {
					courseEntryIndex = 87;
					courseExtension = GameObject.Find ("santaanitaDirt2011").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
			}
			
		}
		
		//* Shatin
		else if (track_id == 27) {
			
			// Every Sha Tin turf distance loads its own extension and sets tail 0, so no earlier
			// tail value survives on these paths.
			if (terrain == 0) {
				course = GameObject.Find ("shatinGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				if (meters == 1200) {
					courseEntryIndex = 59;
					courseExtension = GameObject.Find ("shatinGrass1200").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				} else if (meters == 1600) {
					courseEntryIndex = 57;
					courseExtension = GameObject.Find ("shatinGrass1600").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				} else if (meters == 2000) {
					courseEntryIndex = 6;
					courseExtension = GameObject.Find ("shatinGrass2000").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				} else if (meters == 2400) {
					courseEntryIndex = 0;
					courseExtension = GameObject.Find ("shatinGrass2400").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
			} else if (terrain == 1) {
				
			}	
			
		}
		//Ascot
		else if (track_id == 28) {
			// The spread is set before the surface check, so it applies even when terrain matches
			// no branch.
			spreadDistance = 503;
			if (terrain == 0) {
				// The two type branches are identical. Both load ascotGrassMain and select the
				// same entry, extension and tail for each distance.
				if (type == 1) {
					course = GameObject.Find ("ascotGrassMain").GetComponent<VectorCourse> ().retrievePath ();
					if (meters == 1000) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1100) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1200) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1300) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1400) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1600) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 2000) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 2414) {
						// 2414 is the only Ascot distance with its own extension and a non-zero
						// entry row (32). Every other listed distance uses row 0 on
						// ascotGrass4000.
						courseEntryIndex = 32;
						courseExtension = GameObject.Find ("ascotGrass2414").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 3200) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 4000) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					}
				} else if (type == 0) {
					course = GameObject.Find ("ascotGrassMain").GetComponent<VectorCourse> ().retrievePath ();
					if (meters == 1000) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1100) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1200) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1300) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1400) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 1600) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 2000) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 2414) {
						courseEntryIndex = 32;
						courseExtension = GameObject.Find ("ascotGrass2414").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 3200) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					} else if (meters == 4000) {
						courseEntryIndex = 0;
						courseExtension = GameObject.Find ("ascotGrass4000").GetComponent<VectorCourse> ().retrievePath ();
						tailEntryIndex = 0;
					}
				}
				
			} else if (terrain == 1) {
				
			}
		}
		//Happyvalley
		else if (track_id == 29 || track_id == 30) {
			
			// These are separate if statements rather than an else-if chain. The values are all
			// different, so at most one of them runs.
			if (terrain == 0) {
				course = GameObject.Find ("happyvalleyGrassMain").GetComponent<VectorCourse> ().retrievePath ();
				if (meters == 1000) {
					courseEntryIndex = 1;
					courseExtension = GameObject.Find ("happyvalleyGrass1000").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
				if (meters == 1200) {
					courseEntryIndex = 135;
					courseExtension = GameObject.Find ("happyvalleyGrass1200").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
				if (meters == 1650) {
					courseEntryIndex = 64;
					courseExtension = GameObject.Find ("happyvalleyGrass1650").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
				if (meters == 1800) {
					courseEntryIndex = 61;
					courseExtension = GameObject.Find ("happyvalleyGrass1800").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
				if (meters == 2200) {
					courseEntryIndex = 4;
					courseExtension = GameObject.Find ("happyvalleyGrass2200").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
				if (meters == 2400) {
					courseEntryIndex = 1;
					courseExtension = GameObject.Find ("happyvalleyGrass2400").GetComponent<VectorCourse> ().retrievePath ();
					tailEntryIndex = 0;
				}
			} else if (terrain == 1) {
				
			}
		}
		
		// 800 is for a course whose branch sets no spread distance of its own.
		if (spreadDistance == 0)
			spreadDistance = 800;
		// This has to run last, because it reads course, courseExtension and courseEntryIndex as
		// the branches above left them.
		getInitialRotation ();
		
	}

	
	/// <summary>
	/// Probes the scene for venue models in a fixed order and returns the first one found. Each
	/// probe assigns courseModel, so the setter runs every time. If both courseChukyo and
	/// courseTokyo exist, the result is "Chukyo".
	/// </summary>
	public string dynamicRetrieval() {
		
		// Chukyo
		courseModel = GameObject.Find ("courseChukyo");
		// A Unity object converts to true only when it exists and has not been destroyed.
		if (courseModel)
			return "Chukyo";
		
		// Fukushima
		courseModel = GameObject.Find ("courseFukushima");
		if (courseModel)
			return "Fukushima";
		
		// Hakodate
		courseModel = GameObject.Find ("courseHakodate");
		if (courseModel) 
			return "Hakodate";
		
		// Hanshin
		courseModel = GameObject.Find ("courseHanshin");
		if (courseModel) 
			return "Hanshin";
		
		// Kokura
		courseModel = GameObject.Find ("courseKokura");
		if (courseModel) 
			return "Kokura";
		
		// Kyoto 
		courseModel = GameObject.Find ("courseKyoto");
		if (courseModel)
			return "Kyoto";
		
		// Longchamp 
		courseModel = GameObject.Find ("courseLongChamp");
		if (courseModel)
			return "Longchamp";
		
		// Meydan 
		courseModel = GameObject.Find ("courseMeydan");
		if (courseModel)
			return "Meydan";
		
		// Nakayama 
		courseModel = GameObject.Find ("courseNakayama");
		if (courseModel)
			return "Nakayama";
		
		// Niigata 
		courseModel = GameObject.Find ("courseNiigata");
		if (courseModel)
			return "Niigata";
		
		// Sapporo 
		courseModel = GameObject.Find ("courseSapporo");
		if (courseModel)
			return "Sapporo";
		
		// Tokyo
		courseModel = GameObject.Find ("courseTokyo");
		if (courseModel)
			return "Tokyo";
		
		// Funabashi
		courseModel = GameObject.Find ("courseFunabashi");
		if (courseModel)
			return "Funabashi";
		
		// Oi
		courseModel = GameObject.Find ("courseOi");
		if (courseModel)
			return "Oi";
		
		// Kawasaki
		courseModel = GameObject.Find ("courseKawasaki");
		if (courseModel)
			return "Kawasaki";
		
		// Morioka
		courseModel = GameObject.Find ("courseMorioka");
		if (courseModel)
			return "Morioka";
		
		// Urawa
		courseModel = GameObject.Find ("courseUrawa");
		if (courseModel)
			return "Urawa";
		
		// Seoul
		courseModel = GameObject.Find ("courseSeoul");
		if (courseModel)
			return "Seoul";
		
		// Pusan
		courseModel = GameObject.Find ("coursePusan");
		if (courseModel)
			return "Pusan";
		
		// Jeju
		courseModel = GameObject.Find ("courseJeju");
		if (courseModel)
			return "Jeju";
		
		// Santaanita
		courseModel = GameObject.Find ("courseSantaanita");
		if (courseModel)
			return "Santaanita";
		
		// Shatin
		courseModel = GameObject.Find ("courseShatin");
		if (courseModel)
			return "Shatin";
		
		// Ascot
		courseModel = GameObject.Find ("courseAscot");
		if (courseModel)
			return "Ascot";
		
		// Happyvalley
		courseModel = GameObject.Find ("courseHappyvalley");
		if (courseModel)
			return "Happyvalley";
		
		// Reached only after every probe misses. The last assignment then leaves courseModel null,
		// and track becomes "error".
		Debug.LogError ("You have not set a course prefab");
		return "error";
	}
	
	/// <summary>
	/// Returns a new array holding every row of A followed by every row of B. Both inputs must have
	/// exactly two columns, because row counts are taken as Length / 2.
	/// </summary>
	private float[,] forcePathJoin(float[,] A, float[,] B) {
		
		// Length counts every element, so halving it gives the row count. A with 3 rows and B with
		// 2 rows give a 5-row result.
		float[,] C = new float[(A.Length/2) + (B.Length/2), 2];
		
		int index = 0;
        bool copy = true;
        
        for (int i = 0; i < C.Length / 2; i++)
        {
            // The copy flag switches off once, at the first row past A. If A has no rows, it
            // switches at i = 0 and every row comes from B.
            if (i == A.Length / 2)
            {
                if (copy)
                {
                    copy = false;
                }
            }

            if (copy)
            {
                C[i, 0] = A[i, 0]; // x
                C[i, 1] = A[i, 1]; // y
            }
            else
            {
                // Subtracting A's row count maps the result row back onto B. With 3 rows in A,
                // result row 3 takes B's row 0.
                C[i, 0] = B[i - (A.Length/2), 0]; // x
                C[i, 1] = B[i - (A.Length/2), 1]; // y
            }
            
        }
		
		return C;
	}
	
	/// <summary>
	/// Sets initialDirection from the first segment of the start path: rows 0 and 1 of the
	/// extension when there is one, otherwise rows courseEntryIndex and courseEntryIndex + 1 of the
	/// main path.
	/// </summary>
	public void getInitialRotation() {
		float deltaX;
		float deltaY;
		
		//Calculate deltaX and deltaY
		if (courseExtension != null) {
			// Subtracting the second point from the first gives the backward vector. Adding 180
			// below turns its angle into the forward heading.
			deltaX = courseExtension [0, 0] - courseExtension [1, 0];
			deltaY = courseExtension [0, 1] - courseExtension [1, 1];
		} else {
			// The entry row cannot be the path's last row, or reading the next row throws
			// IndexOutOfRangeException.
			deltaX = course [courseEntryIndex, 0] - course [courseEntryIndex + 1, 0];
			deltaY = course [courseEntryIndex, 1] - course [courseEntryIndex + 1, 1];
		}
		
		//Calculate angle
		float deltaAngle = Mathf.Atan2 (deltaY, deltaX) / Mathf.PI * 180 + 180;
		// After adding 180, the angle lies in [0, 360]. Values above 180 move to (-180, 0] and
		// values below 180 move to [360, 540). A path heading along +x gives 360, which becomes 0.
		// A path heading along +y gives 90, which becomes 450.
		if (deltaAngle > 180) {
			deltaAngle -= 360;
		} else if (deltaAngle < 180) {
			deltaAngle += 360;
		}
		// Negating the angle turns the counter-clockwise angle into a clockwise one. The +y
		// example ends at -450, the same bearing as -90 modulo 360.
		initialDirection = -deltaAngle;
	}
	
	/// <summary>
	/// Plain backing-field property, set by retrieveCourse from dynamicRetrieval's result.
	/// </summary>
	public string track {
		get {
            return _track;
        }
 
        set {
            _track = value;
        }
	}
	
	public float[,] course {
		get {
            return _course;
        }
 
        set {
            _course = value;
        }
	}
	
	public float[,] courseExtension {
		get {
            return _courseExtension;
        }
 
        set {
            _courseExtension = value;
        }
	}
	
	/// <summary>
	/// Plain property. retrieveCourse writes it only in branches that load an extension.
	/// </summary>
	public uint tailEntryIndex {
		get {
            return _tailEntryIndex;
        }
 
        set {
            _tailEntryIndex = value;
        }
    }
	
	public uint courseEntryIndex {
		get {
            return _courseEntryIndex;
        }
 
        set {
            _courseEntryIndex = value;
        }
	}
	
	public float initialDirection {
		get {
            return _initialDirection;
        }
 
        set {
            _initialDirection = value;
        }
	}

    public bool inverse {
		get {
            return _inverse;
        }
 
        set {
            _inverse = value;
        }
	}
	
	/// <summary>
	/// Plain property. retrieveCourse turns a zero into 800 before it finishes.
	/// </summary>
	public int spreadDistance {
		get {
            return _spreadDistance;
        }
 
        set {
            _spreadDistance = value;
        }
	}
	
	/// <summary>
	/// The getter is plain, but the private setter has side effects and runs once for every probe
	/// in dynamicRetrieval.
	/// </summary>
	public GameObject courseModel {
		get {
            return _courseModel;
        }
 
        // Null values are only stored. A found model gets a Sky component configured from trackID
        // and weather, so both must be set before this setter runs.
        private set {
            _courseModel = value;
            
            if (courseModel != null) {
              

                // True only for ids 11, 15, 17, 23, 24, 25 and 30. Each of these ids except 11 is
                // the second id of a pair that loads the same paths as its partner.
                bool mirrorWithTerrain = false;

                // Id 11 overrides the weather with 3 before setupWeather sees it, so the weather
                // == 2 rain step below cannot run for that id.
                if (trackID == 11) //Meydan
                {
                    weather = 3;
                    mirrorWithTerrain = true;
                }
                if (trackID == 17) //Kawasaki
                    mirrorWithTerrain = true;
                else if (trackID == 15) //Oi
                    mirrorWithTerrain = true;
                else if (trackID == 23) //Seoul
                    mirrorWithTerrain = true;
                else if (trackID == 24) //Pusan
                    mirrorWithTerrain = true;
                else if (trackID == 25) //Jeju
                    mirrorWithTerrain = true;
                else if (trackID == 30) //Happyvalley
                    mirrorWithTerrain = true;

                // A model that already has a Sky is left alone, so repeated calls in the same
                // scene add neither a second Sky nor another Rain.
                if (courseModel.GetComponent<Sky>() == null)
                {
                    Sky theSky = courseModel.AddComponent<Sky>();

                    if (theSky != null)
                    {
                       // Passes the stored weather and the mirroring choice to the new Sky.
                       theSky.setupWeather(weather, mirrorWithTerrain);
                        
                        
                        // Weather 2 also puts a Rain component on the object tagged "Camera(3D)",
                        // and skips that step when no such object is found.
                        if (weather == 2)
                        {
                            GameObject playerCamera = GameObject.FindGameObjectWithTag("Camera(3D)");
                            if (playerCamera != null)
                            {
                               playerCamera.AddComponent<Rain>();
                            }
                        }
                    }
                    
                }
            }
        }
	}
	
	public int courseLength {
		get {
            return _courseLength;
        }
 
        set {
            _courseLength = value;
        }
    }
	
	/// <summary>
	/// Plain property. retrieveCourse sets it from the argument before it walks the venue table.
	/// </summary>
	public int terrain {
		get {
            return _terrain;
        }
 
        set {
            _terrain = value;
        }
	}
	
	/// <summary>
	/// Returns false for the 13 listed ids and true for every other id, including ids that no
	/// branch of retrieveCourse handles.
	/// </summary>
	private bool getInverseFlag(int track_id) {
		// Right-turn courses are pre-configured, and left turn courses are inverted.
		
		bool isLeftTurn = true;
		
		// Paired ids get the same answer: 16 and 17, 20 and 23, and 21 and 24 are all listed,
		// while 14 and 15, 22 and 25, and 29 and 30 are not.
		switch (track_id) {
			case 3:
			case 6:
			case 11:
			case 13:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 23:
			case 24:
			case 26:
				isLeftTurn = false;
				break;	
		}
		
		return isLeftTurn;
	}
}
