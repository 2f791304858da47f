/*
 * Runs a three-choice quiz that guards an object. Awake loads the question data, Start wires the
 * answer buttons and shows an intro panel, and the start button draws totalQuestionNumber random
 * questions. Each answer locks input and sets a timer that Update counts down. A correct answer
 * leads to the next question, or to the accepted panel after the last one. A wrong answer marks
 * the counters as failed and then shows the denied panel. A final timer closes the panel: on
 * success it plays the animation given through SetObjectToActivate, then restores walking and
 * destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestionsPanel : MonoBehaviour {
	
	QuestionsDataBase questionsDataBase;
	
	public GameObject initialPanel;
	public GameObject quizPanels;
	
	public GameObject QuestionTitle;
	public GameObject buttonAnwser0;
	public GameObject buttonAnwser1;
	public GameObject buttonAnwser2;
	public GameObject counter;
	public GameObject accessAccepted;
	public GameObject accessDenied;
	public GameObject currentButton;
	public GameObject QuizBG;
	public GameObject RestrictedAreaBG;
	
	UILabel QuizTitle;
	UILabel AnswerTitle0;
	UILabel AnswerTitle1;
	UILabel AnswerTitle2;
	
	Question currentQuestion;
	UISprite uiCurrentButton;
	
	bool blockInput = false;
	
	public float waitToNextQuestionTime = 1f;
	public float waitFeedbackNextError = 0.2f;
	public float waitToCloseAccessTime = 2f;

	/// <summary>
	/// -1 marks a timer as idle; active timers count down to exactly 0 through Mathf.Max, which
	/// lets Update compare them with 0.
	/// </summary>
	float waitFeedbackOkTime = -1f;
	float waitFeedbackKOTime = -1f;
	float waitToCloseAccess = -1f;
	/// <summary>
	/// Starts at its default 0 and indexes the counter to mark as failed after a wrong answer; -1
	/// means the sweep is done.
	/// </summary>
	int errorIndex;

	/// <summary>
	/// Delay before the next counter is marked; a start value of -1 clamps to 0 on the first frame,
	/// so the first mark is immediate.
	/// </summary>
	public float waitkNextError = -1f;
	
	
	Transform[] answersTransforms = new Transform[3];
	
	Vector3 initialCurrentButtonPosition;
	bool quizSuccess = false;
	
	#region Feedbacks
	public AudioClip feedbackOKClip;
	public AudioClip feedbackKOClip;
	
	PlaySoundOneShoot HammondDoorSound;

	public string counterOKSprite;
	public string counterKOSprite;
	
	#endregion

	List<Question> questionList = new List<Question>();
	
	
	
	 
	[HideInInspector]public int currentQuestionNumber =0;
	/// <summary>
	/// Counters are found by name, as CounterButton0 up to CounterButton(total - 1), under counter.
	/// </summary>
	[HideInInspector]public int totalQuestionNumber =7;
	
	GameObject objectToActivate;
	GameObject interactiveObject;
	AnimationClip objectAnimation;
	
	void Awake()
	{
		questionsDataBase = new QuestionsDataBase();
		questionsDataBase.LoadFromFile();
	}
	void Start()
	{
	
		accessAccepted.SetActiveRecursively(false);
		accessDenied.SetActiveRecursively(false);
		
		RestrictedAreaBG.SetActiveRecursively(false);
		QuizBG.SetActiveRecursively(true);
		
		QuizTitle = QuestionTitle.GetComponentInChildren<UILabel>();
		AnswerTitle0 = buttonAnwser0.GetComponentInChildren<UILabel>();
		AnswerTitle1 = buttonAnwser1.GetComponentInChildren<UILabel>();
		AnswerTitle2 = buttonAnwser2.GetComponentInChildren<UILabel>();
	
		uiCurrentButton = currentButton.GetComponent<UISprite>();
		initialCurrentButtonPosition = uiCurrentButton.transform.localPosition;
		
		UIEventListener.Get(buttonAnwser0).onClick += OnButtonAnswerClicked;
		UIEventListener.Get(buttonAnwser1).onClick += OnButtonAnswerClicked;
		UIEventListener.Get(buttonAnwser2).onClick += OnButtonAnswerClicked;
		
		answersTransforms[0] = buttonAnwser0.transform;
		answersTransforms[1] = buttonAnwser1.transform;
		answersTransforms[2] = buttonAnwser2.transform;

		// A scene object with exactly this name and a PlaySoundOneShoot component must exist when
		// Start runs.
		HammondDoorSound	= GameObject.Find ("Audio - HammondDoor").GetComponent<PlaySoundOneShoot>();
		ShowInitialPanel();
		
	}
	
	void ShowInitialPanel()
	{
		quizPanels.SetActiveRecursively(false);
		initialPanel.SetActiveRecursively(true);
	}
//------------tema funcionament boto, retrocedir, no faig servir els events del NGUI sino del computador, simpl i lleig...
	void OnBackButtonClicked()
	{
		GameManager.SetWalkState(0.2f);
		Destroy(gameObject);
	}
	
	 void OnStartButtonClicked()
	{
		initialPanel.SetActiveRecursively(false);
		StartQuiz();
	}
	
	void StartQuiz()
	{	
		List<Question> originalQuestionList = new List<Question>();
		// Questions are read by the keys "0", "1", "2" and so on, so the keys must be consecutive
		// from 0.
		for(int i=0; i < questionsDataBase.Questions.Count; i++){
			originalQuestionList.Add(questionsDataBase.Questions[i.ToString()]);		}
		
		List<Question> randomOrderQuestionList = new List<Question>();
		// Taking a random remaining element until none are left produces a shuffled copy of every
		// question.
		while(originalQuestionList.Count >0)
		{
			int rand = Random.Range(0,originalQuestionList.Count);
			randomOrderQuestionList.Add(originalQuestionList[rand]);
			originalQuestionList.RemoveAt(rand);
		}	
		
		// Only the first totalQuestionNumber shuffled questions are kept; with the default of 7,
		// the data must hold at least 7.
		for(int j=0; j<totalQuestionNumber;j++)
		{
			questionList.Add(randomOrderQuestionList[j]);
		}	
		
		UpdateQuestion(questionList[currentQuestionNumber].id);
		quizPanels.SetActiveRecursively(true);
	}
	
	void OnButtonAnswerClicked(GameObject buttonClicked)
	{
		if(!blockInput)
		{
			// The text after the first underscore in the button name must be the answer index, so
			// Answer_2 picks answers[2]. Shuffling moves the buttons themselves, so each name
			// stays paired with its label.
			string[] clickedTextSplit = buttonClicked.transform.name.Split('_');
			int answerClicked = System.Convert.ToInt32(clickedTextSplit[1]);
			if(currentQuestion!=null)
			{
				// Chequear si es correcte 
				ShowFeedback(currentQuestion.answers[answerClicked].statement, currentQuestionNumber);
				// Input stays locked until a correct answer's timer runs out; after a wrong answer
				// it is never released, because the quiz then ends.
				blockInput = true;
			}
		}
		
	}
	
	void Update () 
	{
		if(waitFeedbackOkTime != -1f)
		{
			waitFeedbackOkTime = Mathf.Max(0f, waitFeedbackOkTime - Time.deltaTime);
			
			if(waitFeedbackOkTime == 0)
			{
				waitFeedbackOkTime = -1f;
				blockInput = false;
				
				// ShowFeedback has already incremented currentQuestionNumber, so reaching
				// totalQuestionNumber means every question was answered correctly.
				if(currentQuestionNumber < totalQuestionNumber)
					UpdateQuestion(questionList[currentQuestionNumber].id);
				else
					ShowAccessPanel(true);
			}
		}
		
		if(waitFeedbackKOTime != -1f || waitFeedbackKOTime == waitToNextQuestionTime)
		{
			List<UISprite> countersSpriteList = new List<UISprite>();
			for(int i = currentQuestionNumber; i>=0 ; i--)
			{
				countersSpriteList.Add(counter.transform.Find("CounterButton"+i).GetComponent<UISprite>()); 
			}
			
			if(errorIndex != -1 && errorIndex>currentQuestionNumber)
			{
				waitFeedbackKOTime = waitFeedbackNextError;
				errorIndex = -1;
			}
			
			waitkNextError = Mathf.Max(0f, waitkNextError - Time.deltaTime);
			
			// With currentQuestionNumber 2 the list holds CounterButton2, 1 and 0. The first is
			// marked at once and the others one every waitFeedbackNextError seconds. Once
			// errorIndex passes 2, the KO timer restarts at that delay before the denied panel
			// shows.
			if(errorIndex != -1 && waitkNextError == 0)
			{
				waitkNextError = waitFeedbackNextError;
				
				countersSpriteList[errorIndex].spriteName = counterKOSprite;
				countersSpriteList[errorIndex].MakePixelPerfect();
				errorIndex ++;
			}
			
			
			if(errorIndex == -1)
			{
				waitFeedbackKOTime = Mathf.Max(0f, waitFeedbackKOTime - Time.deltaTime);
				if(waitFeedbackKOTime == 0)
				{
					waitFeedbackKOTime = -1f;
					ShowAccessPanel(false);
				}
			}
		}
		
		
		if(waitToCloseAccess != -1f)
		{
			waitToCloseAccess = Mathf.Max(0f, waitToCloseAccess - Time.deltaTime);
			if(waitToCloseAccess == 0)
			{
				waitToCloseAccess = -1f;
				HideAccessPanel();
			}
		}
	}
	
	void ShowAccessPanel(bool accepted)
	{
		buttonAnwser0.SetActiveRecursively(false);
		buttonAnwser1.SetActiveRecursively(false);
		buttonAnwser2.SetActiveRecursively(false);
		currentButton.SetActiveRecursively(false);
		QuestionTitle.SetActiveRecursively(false);
		counter.SetActiveRecursively(false);
		
		if(accepted)
		{
			accessAccepted.SetActiveRecursively(true);
		}
		else
		{
			accessDenied.SetActiveRecursively(true);
			
			RestrictedAreaBG.SetActiveRecursively(true);
			QuizBG.SetActiveRecursively(false);
		}
		waitToCloseAccess = waitToCloseAccessTime;
		quizSuccess = accepted;
	}
	
	void HideAccessPanel()
	{
		GameManager gameManager = Global.Instance.gameManager;
		// Without a GameManager nothing happens, and since the close timer is already idle the
		// panel stays open.
		if( gameManager != null ){

			// The guarded object only opens on success, and interactiveObject must then be set
			// too, because it is switched off.
			if(objectToActivate != null && quizSuccess){
				if(objectAnimation!= null){
					objectToActivate.animation.Play(objectAnimation.name);
					HammondDoorSound.PlayClip();
				}
				
				interactiveObject.transform.gameObject.SetActiveRecursively(false);

				//Esto es una fijada->> teniamos que quitar la X, solucionamos asi para que no aparezca nunca.
				if(!PlayerPrefs.HasKey("HammondDoorUnlocked"))
				{
					PlayerPrefs.SetInt("HammondDoorUnlocked",1);
					GameManager.hammondDoorUnlocked = true;
				}
			}
			GameManager.SetWalkState(0.2f);
			Destroy(gameObject);
		}
	}

	void UpdateQuestion(string question_id)
	{
		currentQuestion = questionsDataBase.Questions[question_id];
		
		QuizTitle.text = currentQuestion.title;
		AnswerTitle0.text = currentQuestion.answers[0].title;
		AnswerTitle1.text = currentQuestion.answers[1].title;
		AnswerTitle2.text = currentQuestion.answers[2].title;
		
		
		// Change positions of buttons
		List<Vector3> originalPositionList = new List<Vector3>();
		// The three buttons' world positions get the same shuffle as the questions; labels move
		// with their buttons, so only the on-screen order changes.
		for(int i=0; i < answersTransforms.Length; i++){
			originalPositionList.Add(answersTransforms[i].transform.position);		}
		
		List<Vector3> randomPositionList = new List<Vector3>();
		while(originalPositionList.Count >0)
		{
			int rand = Random.Range(0,originalPositionList.Count);
			randomPositionList.Add(originalPositionList[rand]);
			originalPositionList.RemoveAt(rand);
		}	
		
		for(int i=0; i<randomPositionList.Count;i++)
		{
			answersTransforms[i].transform.position = randomPositionList[i];
		}
		
		//update current Button position
		uiCurrentButton.transform.localPosition = new Vector3(initialCurrentButtonPosition.x+(70*currentQuestionNumber),initialCurrentButtonPosition.y, initialCurrentButtonPosition.z);

	}
	
	void ShowFeedback(bool correct, int index)
	{
		if(correct)
		{
			if(feedbackOKClip != null)
			{
				PlayFeedbackSound(feedbackOKClip);
			}
			// index is the question number before the increment below, so the first correct answer
			// marks CounterButton0.
			UISprite countersSprite = counter.transform.Find("CounterButton"+index).GetComponent<UISprite>(); 
			countersSprite.spriteName = counterOKSprite;
			countersSprite.MakePixelPerfect();
			
			waitFeedbackOkTime = waitToNextQuestionTime;
			
			currentQuestionNumber++;
		}
		else
		{
			waitFeedbackKOTime = waitToNextQuestionTime;
			if(feedbackKOClip != null)
			{
				PlayFeedbackSound(feedbackKOClip);
			}
			
		}
	}
	
	void PlayFeedbackSound(AudioClip feedbackClip)
	{
		NGUITools.PlaySound(feedbackClip, 1f,1f);
	}
	
	/// <summary>
	/// Must be called before the access panel closes for a success to open anything.
	/// </summary>
	public void SetObjectToActivate(GameObject InteractiveObject, GameObject ObjectToActive, AnimationClip ObjectAnimation)
	{
		objectToActivate = ObjectToActive;
		interactiveObject = InteractiveObject;
		objectAnimation = ObjectAnimation;
	}

}
