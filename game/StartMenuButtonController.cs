/*
 * Drives the start menu and its options dialog, keeping three boolean settings (vibration,
 * countdown, gloves position) in a three-line text file of "1" or "0" entries. Start wires the
 * button and drag handlers and picks the file path. It then either loads the settings or creates
 * the file with all three on, and pushes the values to the options menu object. The toggle buttons
 * and the gloves drag only change the fields and on-screen state. Nothing is written until the OK
 * handler saves all three lines and pushes the values again.
 */
using UnityEngine;
using System.IO;

public class StartMenuButtonController : MonoBehaviour 
{
	public GameObject startButton;
	
	public GameObject optionButton;
	
	public GameObject gameCenterButton;
	
	public GameObject optionsMenu;
	
	public GameObject panel;
	
	public GameObject buttonCountdownOn;
	
	public GameObject buttonVibrationOn;
	
	public GameObject buttonOK;
	
	public GameObject optionsPanel;
	
	public GameObject gloves;			
	
	/// <summary>
	/// The file stores these in the order vibration, countdown, gloves; these defaults stand until
	/// Start reads or creates the file.
	/// </summary>
	private bool isVibration = true;			
	
	private bool isCountdown = true;			
	
	private bool isGlovesCenter = true;			
	
	/// <summary>
	/// Set in Start; every later read or write uses it, so the handlers rely on Start having run
	/// first.
	/// </summary>
	private string filePath;					
	
	
	private void Start () 
	{
		//绑定按键事件		
		UIEventListener.Get(startButton).onClick = StartGame;		
		
		UIEventListener.Get(optionButton).onClick = Option;
		
		UIEventListener.Get(gameCenterButton).onClick = GameCenter;
		
		UIEventListener.Get(buttonVibrationOn).onClick = VibrationOn;
		
		UIEventListener.Get(buttonCountdownOn).onClick = CountdownOn;
		
		UIEventListener.Get(buttonOK).onClick = SaveConfig;
		
		UIEventListener.Get(gloves).onDrag = DragGloves;
		
		//根据不同的平台确定配置文件的路径
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{	
			filePath = Application.persistentDataPath + "/config.dat";
		}
		else
		{
			filePath = Application.dataPath + "/config.dat";
		}
		
		//读取配置文件的内容，判断配置文件是否存在，如果存在读取配置信息	
		FileInfo fileInfo = new FileInfo(filePath);	
		
		if(fileInfo.Exists)
		{
			FileStream fs  = new FileStream(filePath, FileMode.Open, FileAccess.Read);	
			
			StreamReader sr = new StreamReader(fs);	
			
			sr.BaseStream.Seek(0,SeekOrigin.Begin);	
				
			string line = sr.ReadLine();	
			
			bool[] value = new bool[3];
				
			// Reads exactly three lines. Only a line that is exactly "0" gives false; any other
			// text, or null once the file runs out of lines, gives true. For example, a file
			// holding only "0" yields false, true, true.
			for(int i = 0; i < 3; i++)
			{
				if(line == "0")
				{
					value[i] = false;
				}
				else
				{	
					value[i] = true;
				}
				
				line = sr.ReadLine();
			}
				
			isVibration = value[0];						
				
			isCountdown = value[1];
			
			isGlovesCenter = value[2];
			
			sr.Close();
		}
		else
		{
			// With no file yet, all three settings are written as "1", matching the field
			// defaults, so SaveConfig can later open it with FileMode.Open.
			FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write);
			
			StreamWriter writer = new StreamWriter(file);
			
			writer.BaseStream.Seek(0,SeekOrigin.Begin);
			
			writer.WriteLine("1");
			
			writer.WriteLine("1");
			
			writer.WriteLine("1");
			
			writer.Close();
		}			
		
		// Pushes the loaded values to the options menu object by method name, so the options menu
		// object must define these methods.
		optionsMenu.SendMessage("SetVibrationOn", isVibration);
		
		optionsMenu.SendMessage("SetCountdownOn", isCountdown);
		
		optionsMenu.SendMessage("SetGloves", isGlovesCenter);
	}
	
		
	//开始游戏按键响应
	private void StartGame(GameObject button)
	{
		Application.LoadLevel("GameScene");
	}
	
	
	//配置界面按键响应
	private void Option(GameObject button)
	{
		// Shows the options panel, tells the main panel to disable its buttons, and then calls
		// Config to refresh the labels and gloves position from the current fields.
		optionsPanel.SetActive(true);
		
		panel.SendMessage("DisableButtons");
		
		Config();
	}
	
	
	//GameCentor验证界面按键响应
	private void GameCenter(GameObject button)
	{
		GameObject temp = GameObject.Find("GPGSController");
		
		temp.SendMessage("SignIn");
	}
	
	
	//震动按键响应
	private void VibrationOn(GameObject button)
	{
		// Toggles only the field and the button's label; the file is untouched until OK calls
		// SaveConfig.
		if(isVibration)
		{
			isVibration = false;
			
			UILabel label = button.GetComponentInChildren<UILabel>();
			
			label.text = "OFF";		
			
			label.fontSize = 40;
		}
		else
		{
			isVibration = true;
			
			UILabel label = button.GetComponentInChildren<UILabel>();
			
			label.text = "ON";		
			
			label.fontSize = 40;
		}
	}
	
	
	//倒计时按键响应
	private void CountdownOn(GameObject button)
	{
		// Same toggle pattern as VibrationOn, for the countdown setting.
		if(isCountdown)
		{
			isCountdown = false;
			
			UILabel label = button.GetComponentInChildren<UILabel>();
			
			label.text = "OFF";		
			
			label.fontSize = 40;
		}
		else
		{
			isCountdown = true;
			
			UILabel label = button.GetComponentInChildren<UILabel>();
			
			label.text = "ON";		
			
			label.fontSize = 40;
		}
	}
	
	
	//保存配置信息
	private void SaveConfig(GameObject button)
	{
		// Closes the dialog and re-enables the main panel's buttons before writing.
		optionsPanel.SetActive(false);
		
		panel.SendMessage("EnableButtons");
				
		// Opens the existing file, which Start creates if it is missing, and writes one line per
		// setting from its start, in the order Start reads them.
		FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Write);
		
		StreamWriter writer = new StreamWriter(file);
		
		writer.BaseStream.Seek(0,SeekOrigin.Begin);
		
		if(isVibration)
		{
			writer.WriteLine("1");
		}	
		else
		{	
			writer.WriteLine("0");
		}
		
		if(isCountdown)
		{
			writer.WriteLine("1");
		}
		else
		{
			writer.WriteLine("0");
		}
		
		if(isGlovesCenter)
		{
			writer.WriteLine("1");		
		}
		else
		{
			writer.WriteLine("0");
		}
		
		writer.Close();
		
		// Re-sends the saved values so the options menu object stays in step with the file.
		optionsMenu.SendMessage("SetVibrationOn", isVibration);
		
		optionsMenu.SendMessage("SetCountdownOn", isCountdown);
		
		optionsMenu.SendMessage("SetGloves", isGlovesCenter);
	}
	
	
	//拖动距离的监听
	private void DragGloves(GameObject button, Vector2 dela)
	{		
		// Only the vertical drag delta moves the gloves; x and z are kept unless a clamp below
		// resets them to 0.
		Vector3 vector = new Vector3(0, dela.y, 0);
		
		button.transform.localPosition = button.transform.localPosition + vector;
		
		// Clamps y to the range -51 to 51.
		if(button.transform.localPosition.y > 51)
		{
			button.transform.localPosition = new Vector3(0, 51, 0);
		}
		
		if(button.transform.localPosition.y < -51)
		{
			button.transform.localPosition = new Vector3(0, -51, 0);
		}
		
		// Anything above -10 counts as not centered. For example, starting at -45 and dragging up
		// 30 gives -15, which is still centered; another 10 gives -5, which clears isGlovesCenter.
		if(button.transform.localPosition.y > -10)
		{
			isGlovesCenter = false;
		}
		else
		{
			isGlovesCenter = true;            
		}
	}	
	
	
	/// <summary>
	/// Syncs the options dialog to the fields: labels read ON or OFF, and the gloves sit at y -45
	/// when centered or 45 otherwise. DragGloves's -10 threshold maps both of these back to the
	/// same flag.
	/// </summary>
	private void Config()
	{
		UILabel labelVib = buttonVibrationOn.GetComponentInChildren<UILabel>();
		
		UILabel labelCoun = buttonCountdownOn.GetComponentInChildren<UILabel>();
		
		if(isVibration)
		{
			labelVib.text = "ON";
		}
		else
		{
			labelVib.text = "OFF";
		}
		
		if(isCountdown)
		{
			labelCoun.text = "ON";
		}
		else
		{
			labelCoun.text = "OFF";
		}
		
		if(isGlovesCenter)
		{
			gloves.transform.localPosition = new Vector3(0, -45, 0);
		}
		else
		{	
			gloves.transform.localPosition = new Vector3(0, 45, 0);
		}
	}	
}
