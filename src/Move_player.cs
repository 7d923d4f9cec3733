using UnityEngine;

/// <summary>
/// Camera pitch and yaw from the on-screen joystick's offset from its start position, plus a water
/// spray drained over time.
/// </summary>
public class Move_player : MonoBehaviour
{
  public float speedMove = 100f;
  public float speedRotation = 2f;
  public Control control;
  public Vector2 joy;
  public RectTransform joy1;
  public Vector2 joystart;
  public Transform body;
  private int type;
  public GameObject view;
  private float vSpeed;
  private Transform viewstart;
  public Cam cam;
  public bool water;
  public GameObject fx_water;
  private float timer;
  private bool oneshot;

  private void Start()
  {
    this.joystart = new Vector2(this.joy1.position.x, this.joy1.position.y);
    // viewstart is a copy of view's start pose on the truck, so the reset below turns back to where
    // view faced on the truck at start, wherever the truck has turned since.
    this.viewstart = new GameObject("viewstart").transform;
    this.viewstart.parent = this.transform.parent;
    this.viewstart.position = this.view.transform.position;
    this.viewstart.localRotation = this.view.transform.localRotation;
    this.viewstart.rotation = this.view.transform.rotation;
  }

  public void waterbutton(bool fire)
  {
    this.water = fire;
  }

  private void Update()
  {
        // The timer runs here only, so the drain comes once a second of play and not while paused.
        if (!this.control.Pause)
            this.timer += Time.deltaTime;
  }

  private void FixedUpdate()
  {
    if (this.control.by_auto_btn.activeSelf)
      return;
    // 100 pixels of stick movement gives one unit of input.
    float x = (this.joy1.position.x - this.joystart.x) / 100f;
    float y = (this.joy1.position.y - this.joystart.y) / 100f;
    if (this.control.waterbarcurrent > 0f)
      this.fx_water.SetActive(this.water);
    // Each tick of the timer drains 10 water while spraying; at 0 the spray is forced off.
    if (this.water && this.timer >= 1f)
    {
      this.control.waterbarcurrent -= 10f;
      this.timer = 0f;
    }
    if (this.control.waterbarcurrent < 0f)
    {
      this.control.waterbarcurrent = 0f;
      this.water = false;
      this.fx_water.SetActive(this.water);
    }
    this.joy = new Vector2(x, y);
    if (this.joy.x == 0f && this.joy.y == 0f)
    {
      this.transform.rotation = Quaternion.Lerp(this.transform.rotation, this.viewstart.rotation, Time.deltaTime);
    }
    else
    {
      // Pitch is held between 15 and 40 degrees; going past either edge snaps back just inside it.
      if (this.transform.eulerAngles.x >= 15f && this.transform.eulerAngles.x <= 40f)
        this.transform.Rotate(new Vector3(this.joy.y, this.joy.x, 0.0f) * Time.deltaTime * this.speedRotation);
      else if (this.transform.eulerAngles.x < 15f)
        this.transform.eulerAngles = new Vector3(15.01f, this.transform.eulerAngles.y, 0.0f);
      else if (this.transform.eulerAngles.x > 40f)
        this.transform.eulerAngles = new Vector3(39.9f, this.transform.eulerAngles.y, 0.0f);
      // Roll is cleared each step so combined yaw and pitch cannot tilt the view.
      this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, 0.0f);
    }
  }
}
