/*
 * Runs a drag-to-feed spoon. While dragged it follows the pointer, and while its trigger touches
 * the kid object it plays sounds[1], opens the mouth and fades spoon-filled by 0.01 alpha per
 * frame. Once that alpha reaches zero and the spoon is released, it saves unl3 = 1, slides left,
 * shows part and enables CCMoveTo on its parent. Otherwise the released spoon returns to pos.
 */
using UnityEngine;

public class SpoonL3Script : MonoBehaviour {

	private AudioSource[] sounds;
	private AudioSource sound1;
	private AudioSource sound2;

	private int getPef;
	
	public GameObject sun;
	public GameObject mouthOpen;
	public GameObject part;
	public GameObject rateusDialogue;
	
	bool touchingKid=false;
	
	public GameObject FaceExpressionObject;
	
	bool drag=false;
	
	Collider2D[] colls;
	
	private Collider2D col1;
	private Collider2D col2;

	Vector3 posOut=new Vector3(10,0,0);
	Vector3 pos=new Vector3(1.87f,-1.5f,0);

	void OnMouseDown()
	{
		// A trigger collider lets the dragged spoon overlap the kid and raise OnTriggerEnter2D
		// instead of colliding. The disabled AudioSource, with playOnAwake set, plays again when
		// Update re-enables it.
		GetComponent<Collider2D>().isTrigger=true;	
		GetComponent<AudioSource> ().playOnAwake=true;
		GetComponent<AudioSource> ().enabled=false;
		drag=true;
	}
	
	void OnMouseUp()
	{		
		GetComponent<Collider2D>().isTrigger=false;	
		drag=false;

		if(!drag)
		{
			if(GameObject.Find("spoon-filled").GetComponent<Renderer>().material.color.a<=0)
			{
				FaceExpressionObject.GetComponent<CharacterExpressions>().ChangeExpression(CharacterExpressions.EXPRESSION.HAPPY,true);		
			}
		}
		
	}

	// Use this for initialization
	void Start () {
			
		// Needs two AudioSource components: sounds[0] plays at start and sounds[1] is the feeding
		// sound.
		sounds=GetComponents<AudioSource>();
		sound1=sounds[0];
		sound2=sounds[1];
	
		getPef = PlayerPrefs.GetInt("unl3");
		
		Destroy(GameObject.Find("ice_pack 1"));
		
		GetComponent<AudioSource>().Play();
		
		// Enables the first Collider2D on the kid so the spoon's trigger can meet it.
		colls=GameObject.Find("DoctorKids_character_kid boy 1").GetComponents<Collider2D>();
		
		col1=colls[0];
		
		col1.enabled=true;

	}


    // Update is called once per frame
    void Update()
    {
        // The collider comes back on only once the spoon sits at pos.
        if (transform.position == pos)
            GetComponent<Collider2D>().enabled = true;


        if (GameObject.Find("spoon-filled").GetComponent<Renderer>().material.color.a <= 0)
        {

            sound2.Stop();
            mouthOpen.SetActive(false);

        }


        if (touchingKid == true)
        {

            // At 0.01 per frame, a full alpha of 1 empties after about 100 frames of contact. The
            // colour is rebuilt as white with the new alpha.
            float alpha = GameObject.Find("spoon-filled").GetComponent<Renderer>().material.color.a;
            alpha -= 0.01f;

            GameObject.Find("spoon-filled").GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
        }

        if (!drag)
        {

            if (GameObject.Find("spoon-filled").GetComponent<Renderer>().material.color.a <= 0)
            {

                PlayerPrefs.SetInt("unl3", 1);
                GetComponent<AudioSource>().enabled = true;

                // The target is always 10 units left of the current position, so the spoon keeps
                // sliding left at 20 units per second without stopping.
                transform.position = Vector3.MoveTowards(transform.position, transform.position - posOut, Time.deltaTime * 20);

                // This check runs before part is activated, so the dialogue is created only on the
                // first exit frame while part starts inactive.
                if ((part != null) && !part.gameObject.activeSelf)
                {
                    Instantiate(rateusDialogue, Vector3.zero, Quaternion.identity);
                }

                
                if(part != null)
                {
                    part.SetActive(true);
                }

                transform.parent.gameObject.GetComponent<CCMoveTo>().enabled = true;

                // Returning skips the pull toward pos below, which would otherwise drag the empty
                // spoon back.
                return;
            }
            
        }

        if (drag)
        {

            Vector3 mousPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Holds the spoon one unit left of the pointer; the Vector2 result puts z at 0.
            transform.position = (Vector2)mousPosition + new Vector2(-1, 0);
        }
        else
        {

            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * 20);

        }
    }
	

	/// <summary>
	/// Only an object with exactly this name counts as the kid.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.name.Equals("DoctorKids_character_kid boy 1"))
		{
			sound2.Play();
			mouthOpen.SetActive(true);
			touchingKid=true;
		}
	}	
	
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.name.Equals("DoctorKids_character_kid boy 1"))
		{
			sound2.Stop();
			touchingKid=false;
			mouthOpen.SetActive(false);
		}
	}
}
