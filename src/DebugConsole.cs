using UnityEngine;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;

public class DebugConsole : MonoBehaviour {
	
	bool isEnabled = false;
	bool antiSpam = false;
	bool selected = false;
	bool selectedC = false;
	bool selectedF = false;
	/// <summary>
	/// True means the component list must be rebuilt from selectedGameObject on the next
	/// guiComponent call; it starts true and each new explorer selection sets it again.
	/// </summary>
	bool notRefresh = true;
	
	Vector2 scrollViewExplorer = Vector2.zero;
	Vector2 scrollViewComponent = Vector2.zero;
	
	/// <summary>
	/// One explorer node; as a struct it is copied out of its ArrayList, so any change to its flags
	/// must be written back to the list.
	/// </summary>
	struct GameObjectList
	{
		/// <summary>
		/// Null for a leaf; for any other node an empty list until the node is first expanded.
		/// </summary>
		public ArrayList children;
		public bool hasChildren;
		public GameObject gObject;
		public bool expanded;
	}
		
	struct ComponentList
	{
		/// <summary>
		/// MemberInfo entries for the component's public fields and methods.
		/// </summary>
		public ArrayList children;
		public Component component;
		public bool hasChildren;
		public bool expanded;
	}

	/// <summary>
	/// Shared list that GrabComponents clears and refills; it is the one guiComponent draws.
	/// </summary>
	ArrayList components = new ArrayList(); 
	
	float fStartSpamTimer = 0;
	FieldInfo field;
	MethodInfo method;
	MemberInfo selectedField;
	GameObject selectedGameObject;
	Component selectedComponent;
	string sFieldVal;

	/// <summary>
	/// Text of the camera editors: position x, y, z, rotation x, y, z, then field of view; a null
	/// first entry makes OnGUI reload all seven from the camera.
	/// </summary>
	string[] sCamArray = new string[] {null, null, null, null, null, null, null};
	
	void guiRecurse(ArrayList parent, int deep)
	{
		for (int i = 0; i < parent.Count; i++)
		{
			// Rows are 21 px apart; once a row's y passes the visible bottom (scroll offset plus
			// 70% of screen height) nothing below is drawn. With the offset at 420 and a 1000 px
			// screen, the cutoff is 1120, so the row where line is 53 (y 1123) stops it.
			if (((line * 21) + 10) > (scrollViewExplorer.y + Screen.height * 0.7f))
			{
				return;
			}
			
			
			// Rows above the scroll offset are skipped but still counted, so each row keeps the
			// same y whatever the scroll position.
			if (((line * 21) + 10) > scrollViewExplorer.y)
			{
				if (((GameObjectList) parent[i]).hasChildren)
				{
					if (GUI.Button(new Rect(deep * 3, line * 21, 18, 20), "X"))
					{
						// Copy, toggle and store back, since flipping the boxed copy alone would
						// lose the change.
						GameObjectList temp;
						temp = (GameObjectList) parent[i];
						temp.expanded = !temp.expanded;
						parent[i] = temp;
					}
				}
				
				if (((GameObjectList) parent[i]).gObject != null)
				{
					if (GUI.Button(new Rect(19 + (deep*3), line * 21, Screen.width * 0.2f, 20), ((GameObjectList) parent[i]).gObject.name))
					{
						selected = true;
						selectedGameObject = ((GameObjectList) parent[i]).gObject;
						// Forces the component list to be rebuilt and the camera text to be
						// reloaded for the newly picked object.
						notRefresh = true;
						sCamArray[0] = null;
					}
				}				
			}
			line++;

			if (((GameObjectList) parent[i]).expanded)
			{
				// FillTree adds to the node's own children list, which is shared with this copy,
				// so filling happens once; an empty list is the "not yet loaded" mark.
				if (((GameObjectList) parent[i]).children.Count == 0)
				{
					FillTree((GameObjectList) parent[i]);
				}
				guiRecurse(((GameObjectList) parent[i]).children, deep + 1);
			}
		}
		
	}
	
	void Start () 
	{
		Refresh();
	}
	
	/// <summary>
	/// Lists only MonoBehaviour components; each entry keeps just the public fields and methods
	/// that reflection reports, in the order it gives them.
	/// </summary>
	void GrabComponents(GameObject currentObject)
	{
		components.Clear();
		ComponentList temp;
		Component[] comp = currentObject.GetComponents(typeof(MonoBehaviour));
		for (int i = 0; i < comp.Length; i++)
		{
			temp = new ComponentList();
			temp.component = comp[i];
			temp.expanded = false;
			
			MemberInfo[] met = comp[i].GetType().GetMembers();
			
			if (met.Length > 0)
			{
				temp.children = new ArrayList();
				temp.hasChildren = true;
				for (int j = 0; j < met.Length; j++)
				{
					if (met[j].MemberType == MemberTypes.Field || met[j].MemberType == MemberTypes.Method)
						temp.children.Add(met[j]);
				}
			}
			else
			{
				temp.hasChildren = false;
				temp.children = null;
			}
			
			components.Add(temp);
		}
	}
	
	/// <summary>
	/// Receives a copy of the node but adds to its children list, which is shared by reference, so
	/// the stored node sees the new entries.
	/// </summary>
	void FillTree (GameObjectList currentObject)
	{
		if (currentObject.hasChildren)
		{
			foreach (Transform t in currentObject.gObject.transform)
			{
				GameObjectList temp;
				temp = new GameObjectList();
				if (t.childCount > 0)
				{
					temp.hasChildren = true;
					temp.children = new ArrayList();
				}
				else
				{
					temp.hasChildren = false;
					temp.children = null;
				}

				temp.expanded = false;
				temp.gObject = t.gameObject;
				currentObject.children.Add(temp);
				
			}
		}
	}
	
	/// <summary>
	/// Replaces the whole tree, so every node comes back collapsed; only objects without a parent
	/// become top-level entries.
	/// </summary>
	void Refresh()
	{
		// The root is never drawn, and its null gObject marks it as the container; OnGUI walks its
		// children directly.
		topParents.expanded = true;
		topParents.hasChildren = true;
		topParents.gObject = null;
		goAllObjects = (GameObject[]) GameObject.FindObjectsOfType(typeof(GameObject));
		topParents.children = new ArrayList();	
		for (int i = 0; i < goAllObjects.Length; i++)
		{
			if (goAllObjects[i].transform.parent == null)
			{
				GameObjectList temp;
				temp = new GameObjectList();
				if (goAllObjects[i].transform.childCount > 0)
				{
					temp.hasChildren = true;
					temp.children = new ArrayList();
				}
				else
				{
					temp.hasChildren = false;
					temp.children = null;
				}

				temp.expanded = false;
				temp.gObject = goAllObjects[i];
				topParents.children.Add(temp);
				
				
			}
		}
	}
	
	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.I) && !isEnabled)
		{
			if (!antiSpam)
			{
				isEnabled = true;
				Refresh();
				antiSpam = true;
				fStartSpamTimer = Time.realtimeSinceStartup;
			}
		}
		else if (Input.GetKeyUp(KeyCode.I) && isEnabled)
		{
			if (!antiSpam)
			{
				isEnabled= false;
				// A selected camera pauses the game, so closing the console restarts time.
				if (Time.timeScale == 0)
					Time.timeScale = 1;
				antiSpam = true;
				fStartSpamTimer = Time.realtimeSinceStartup;
			}
		}
		else if (Input.GetKeyUp(KeyCode.O))
		{
			if (!antiSpam)
			{
				antiSpam = true;
				Refresh();
				fStartSpamTimer = Time.realtimeSinceStartup;
			}
		}
		else if (Time.realtimeSinceStartup - 1.5f > fStartSpamTimer)
		{
			antiSpam = false;
		}


	}
	
	/// <summary>
	/// Draws component rows at an extra 10 px offset. Toggling a row's X also makes that component
	/// the target for later field reads and clears any field selection.
	/// </summary>
	void guiComponent(ArrayList parent, int deep)
	{
		if (notRefresh)
		{
			GrabComponents(selectedGameObject);
			parent = components;
			notRefresh = false;
		}
		for (int i = 0; i < parent.Count; i++)
		{
			// Stops at the first row past the visible bottom, as in guiRecurse, so members of an
			// expanded component beyond the view are not drawn.
			if (((lineC * 21) + 10) < (scrollViewComponent.y + Screen.height * 0.70f))
			{
				if (((lineC * 21) + 10) > scrollViewComponent.y)
				{
					if (((ComponentList) parent[i]).hasChildren)
					{
						if (GUI.Button(new Rect(deep * 3, (lineC * 21) + 10, 18, 20), "X"))
						{
							ComponentList temp;
							temp = (ComponentList) parent[i];
							temp.expanded = !temp.expanded;
							selectedC = true;
							selectedF = false;
							field = null;
							selectedComponent = ((ComponentList) parent[i]).component;
							parent[i] = temp;
						}
					}
						if (GUI.Button(new Rect(19 + (deep*3), (lineC * 21) + 10, Screen.width * 0.2f, 20), ((ComponentList) parent[i]).component.GetType().ToString()))
						{
						}
				}
				// Every component row advances the line counter, drawn or not, as in guiRecurse.
				lineC++;
				
			}
			else
			{
				break;
			}

			if (((ComponentList) parent[i]).expanded)
			{
				ShowFields(((ComponentList) parent[i]).children);
			}
		}
		
	}
	
	/// <summary>
	/// Member rows share the lineC counter with component rows, so an expanded component pushes the
	/// rows after it down by one row per member.
	/// </summary>
	void ShowFields(ArrayList fields)
	{
		for (int i = 0; i < fields.Count; i++)
		{
			if (((lineC * 21) + 10) < (scrollViewComponent.y + Screen.height * 0.70f))
			{
				if (((lineC * 21) + 10) > scrollViewComponent.y)
				{
					if (GUI.Button(new Rect(28, (lineC * 21) + 10, Screen.width * 0.2f, 20), (((MemberInfo) fields[i]).MemberType.ToString() + ": " + ((MemberInfo) fields[i]).Name)))
					{
						selectedF = true;
						selectedField = (MemberInfo) fields[i];
						
						if (selectedC && selectedField.MemberType == MemberTypes.Field)
						{
							// Reads from selectedComponent, set by the last X toggle, and keeps
							// the value as text for the data panel.
							field = selectedComponent.GetType().GetField(((MemberInfo) fields[i]).Name);
							sFieldVal = "" + field.GetValue(selectedComponent);
						}
						else if (selectedField.MemberType == MemberTypes.Method)
						{
							// The listed member itself, since a lookup by name alone throws when
							// the type has overloads of that name.
							method = (MethodInfo) selectedField;
						}
					}
				}
				
			}
			else
			{
				break;
			}
			lineC++;
		}
	}
	/// <summary>
	/// Shared row counters; a row's y comes from its counter times 21.
	/// </summary>
	int line = 0;
	int lineC = 0;
	GameObject[] goAllObjects;
	/// <summary>
	/// Root node whose children are the scene's top-level objects.
	/// </summary>
	GameObjectList topParents;
	
	void OnGUI() 
	{
		if (isEnabled)
		{
			GUI.Box(new Rect(Screen.width * 0.05f, Screen.height * 0.09f, Screen.width * 0.90f, Screen.height * 0.81f), "Debug Menu");
			GUI.Box(new Rect(Screen.width  * 0.06f, Screen.height * 0.11f, Screen.width * 0.30f, Screen.height * 0.78f), "Explorer");
			GUI.Box(new Rect(Screen.width  * 0.37f, Screen.height * 0.12f, Screen.width * 0.30f, Screen.height * 0.77f), "Components");
			
			// The content height is fixed at 7000 px, so with 21 px rows about 333 rows can be
			// scrolled to.
			scrollViewExplorer = GUI.BeginScrollView(new Rect(Screen.width * 0.07f, Screen.height * 0.125f, Screen.width * 0.285f, Screen.height * 0.77f), scrollViewExplorer, new Rect(0, 0, Screen.width * 0.21f, 7000), false, true);
			line = 0;
			guiRecurse(topParents.children, 0);
			GUI.EndScrollView();
			
			if (selected)
			{
				scrollViewComponent = GUI.BeginScrollView(new Rect(Screen.width * 0.37f, Screen.height * 0.125f, Screen.width * 0.285f, Screen.height * 0.77f), scrollViewComponent, new Rect(0, 0, Screen.width * 0.21f, 7000), false, true);
				lineC = 0;
				guiComponent(components, 0);
				GUI.EndScrollView();
			}

		}
		
		if (selected && isEnabled)
		{
			GUI.Box(new Rect(Screen.width * 0.68f, Screen.height * 0.11f, Screen.width * 0.26f, Screen.height * 0.78f), "Fields of " + selectedGameObject.name);	
			
			// Writes back only when the toggle differs, so the object isn't reassigned on every
			// pass.
			bool show = GUI.Toggle(new Rect(Screen.width * 0.69f, Screen.height * 0.13f, 60, 20), selectedGameObject.active, "Active?");
			if (show != selectedGameObject.active)
				selectedGameObject.active = !selectedGameObject.active; 
			
			if (selectedGameObject.GetComponent(typeof(Camera)) != null)
			{
				// Selecting a camera freezes the game so the edited view holds still; selecting
				// any other object, or closing the console, resumes it at scale 1.
				if (Time.timeScale != 0)
					Time.timeScale = 0;
				
				// Both offsets are zero, so the values shown and written are the raw position and
				// angles.
				Vector3 VecOffset = Vector3.zero;
				Vector3 RotOffset = Vector3.zero;
				
				// The text fields are filled from the camera once it is selected; picking an object
				// in the explorer clears the cache, so each camera starts with its own values.
				if (sCamArray[0] == null)
				{
					sCamArray[0] = (selectedGameObject.GetComponent<Camera>().transform.position.x - VecOffset.x).ToString();
					sCamArray[1] = (selectedGameObject.GetComponent<Camera>().transform.position.y - VecOffset.y).ToString();
					sCamArray[2] = (selectedGameObject.GetComponent<Camera>().transform.position.z - VecOffset.z).ToString();
					sCamArray[3] = (selectedGameObject.GetComponent<Camera>().transform.eulerAngles.x - RotOffset.x).ToString();
					sCamArray[4] = (selectedGameObject.GetComponent<Camera>().transform.eulerAngles.y - RotOffset.y).ToString();
					sCamArray[5] = (selectedGameObject.GetComponent<Camera>().transform.eulerAngles.z - RotOffset.z).ToString();
					sCamArray[6] = (selectedGameObject.GetComponent<Camera>().fov.ToString());
				}

				GUI.Label(new Rect(Screen.width * 0.69f, Screen.height * 0.24f, 120, 20), "Camera Pos");
				GUI.Label(new Rect(Screen.width * 0.69f, (Screen.height * 0.24f) + 21, 10, 20), "X");
				GUI.Label(new Rect(Screen.width * 0.69f, (Screen.height * 0.24f) + 42, 10, 20), "Y");
				GUI.Label(new Rect(Screen.width * 0.69f, (Screen.height * 0.24f) + 63, 10, 20), "Z");
				sCamArray[0] = GUI.TextField(new Rect(Screen.width * 0.72f, (Screen.height * 0.24f) + 21, 120, 20), sCamArray[0]);
				sCamArray[1] = GUI.TextField(new Rect(Screen.width * 0.72f, (Screen.height * 0.24f) + 42, 120, 20), sCamArray[1]);
				sCamArray[2] = GUI.TextField(new Rect(Screen.width * 0.72f, (Screen.height * 0.24f) + 63, 120, 20), sCamArray[2]);
				
				GUI.Label(new Rect(Screen.width * 0.69f, (Screen.height * 0.24f) + 84, 120, 20), "Camera Rot");
				GUI.Label(new Rect(Screen.width * 0.69f, (Screen.height * 0.24f) + 105, 10, 20), "X");
				GUI.Label(new Rect(Screen.width * 0.69f, (Screen.height * 0.24f) + 126, 10, 20), "Y");
				GUI.Label(new Rect(Screen.width * 0.69f, (Screen.height * 0.24f) + 147, 10, 20), "Z");
				sCamArray[3] = GUI.TextField(new Rect(Screen.width * 0.72f, (Screen.height * 0.24f) + 105, 120, 20), sCamArray[3]);
				sCamArray[4] = GUI.TextField(new Rect(Screen.width * 0.72f, (Screen.height * 0.24f) + 126, 120, 20), sCamArray[4]);
				sCamArray[5] = GUI.TextField(new Rect(Screen.width * 0.72f, (Screen.height * 0.24f) + 147, 120, 20), sCamArray[5]);
				
				GUI.Label(new Rect(Screen.width * 0.69f, (Screen.height * 0.24f) + 168, 30, 20), "FOV");
				sCamArray[6] = GUI.TextField(new Rect(Screen.width * 0.72f + 20, (Screen.height * 0.24f) + 168, 90, 20), sCamArray[6]);
			
				float tempFloat;
				bool valuesValid = true;
				// All seven entries must parse before anything is written, so half-typed text such
				// as "-" leaves the camera as it is. While they all parse, the camera is set from
				// the text on every pass, overriding other movement.
				for (int i = 0; i <= 6; i++)
				{
					if (!(float.TryParse(sCamArray[i], out tempFloat)))
						valuesValid = false;
				}
						
				if (valuesValid)
				{
					selectedGameObject.GetComponent<Camera>().transform.position = new Vector3(float.Parse(sCamArray[0]) + VecOffset.x, float.Parse(sCamArray[1]) + VecOffset.y, float.Parse(sCamArray[2]) + VecOffset.z);
					selectedGameObject.GetComponent<Camera>().transform.eulerAngles = new Vector3(float.Parse(sCamArray[3]) + RotOffset.x, float.Parse(sCamArray[4]) + RotOffset.y, float.Parse(sCamArray[5]) + RotOffset.z);
					selectedGameObject.GetComponent<Camera>().fov = float.Parse(sCamArray[6]);
				}
			}
			else if (Time.timeScale == 0)
				Time.timeScale = 1;
			
			if (selectedGameObject.GetComponent(typeof(MeshRenderer)) != null)
			{
				bool show2 = GUI.Toggle(new Rect(Screen.width * 0.77f, Screen.height * 0.13f, 60, 20), selectedGameObject.GetComponent<MeshRenderer>().enabled, "MeshRenderer?");
				if (show2 != selectedGameObject.GetComponent<MeshRenderer>().enabled)
					selectedGameObject.GetComponent<MeshRenderer>().enabled = !selectedGameObject.GetComponent<MeshRenderer>().enabled; 
			}
			
			
			if(selectedGameObject.GetComponent(typeof(AudioSource)) != null)
			{
				// The button label falls back to just "Play " when the source has no clip.
				if (GUI.Button (new Rect(Screen.width * 0.69f, Screen.height * 0.18f, 150, 20), "Play " + (selectedGameObject.GetComponent(typeof(AudioSource)).audio.clip != null ? selectedGameObject.GetComponent(typeof(AudioSource)).audio.clip.name : "")))
					selectedGameObject.GetComponent(typeof(AudioSource)).audio.Play();
			}	
		}
		
		// The data panel is hidden for camera objects, whose editors take that screen space.
		if (selectedF && isEnabled && (selectedGameObject.GetComponent(typeof(Camera)) == null))
		{
			GUI.Box(new Rect(Screen.width * 0.68f, Screen.height * 0.5f, Screen.width * 0.26f, Screen.height * 0.38f), "Data of " + selectedField.Name);	
			
			if (selectedField.MemberType == MemberTypes.Field)
			{
				if (field != null)
				{
					GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.55f, 120, 20), "T: " + field.FieldType.ToString());
					sFieldVal = GUI.TextField(new Rect(Screen.width * 0.7f, Screen.height * 0.6f, 120, 20), sFieldVal);

				}
			}
			
			if (selectedField.MemberType == MemberTypes.Method)
			{
				if (method != null)
				{
					if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.65f, 120, 20), "Execute Method"))
					{
						// Only methods with no parameters run; for any other method the button
						// does nothing.
						if (method.GetParameters().Length == 0)
							method.Invoke(selectedComponent, null);
					}
				}
			}


			object value = 0f;
			if (field != null)
			{
				// The type is matched by name; only float, double and int fields get the - and +
				// controls, and the Minus and Plus keys trigger them too.
				switch (field.FieldType.ToString())
				{
				case "System.Single":
					value = 0f;
					value = field.GetValue(selectedComponent);
					
					if (GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.55f, 20, 20), "-") || Input.GetKeyUp(KeyCode.Minus))
					{
						// Floats and doubles scale by 10%: 10 becomes 9 or 11, while 0 stays 0.
						// The text box is refreshed from the stored value.
						field.SetValue(selectedComponent, float.Parse(value.ToString()) * 0.9f);
						sFieldVal = field.GetValue(selectedComponent).ToString();
					}			
					if (GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.55f, 20, 20), "+") || Input.GetKeyUp(KeyCode.Plus))
					{
						field.SetValue(selectedComponent, float.Parse(value.ToString()) * 1.1f);
						sFieldVal = field.GetValue(selectedComponent).ToString();
					}
					
					break;
					
				case "System.Double":
					value = 0.0;
					value = field.GetValue(selectedComponent);
					if (GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.55f, 20, 20), "-") || Input.GetKeyUp(KeyCode.Minus))
					{
						field.SetValue(selectedComponent, double.Parse(value.ToString()) * 0.9);
						sFieldVal = field.GetValue(selectedComponent).ToString();
					}			
					if (GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.55f, 20, 20), "+") || Input.GetKeyUp(KeyCode.Plus))
					{
						field.SetValue(selectedComponent, double.Parse(value.ToString()) * 1.1);
						sFieldVal = field.GetValue(selectedComponent).ToString();
					}
					
					break;
					
				case "System.Int32":
					value = 0;
					value = field.GetValue(selectedComponent);
					if (GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.55f, 20, 20), "-") || Input.GetKeyUp(KeyCode.Minus))
					{
						// Integers step by one, so 5 becomes 4 or 6.
						field.SetValue(selectedComponent, int.Parse(value.ToString()) - 1);
						sFieldVal = field.GetValue(selectedComponent).ToString();
					}			
					if (GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.55f, 20, 20), "+") || Input.GetKeyUp(KeyCode.Plus))
					{
						field.SetValue(selectedComponent, int.Parse(value.ToString()) + 1);
						sFieldVal = field.GetValue(selectedComponent).ToString();
					}
					
					break;
					
				default:
					break;
				}
			}
		}
	}
}
