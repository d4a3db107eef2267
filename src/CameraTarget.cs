/*
 * Moves an invisible target that LandCamera follows, driven by vertical drags from a touch or the
 * mouse. Update picks one source per frame: a pending Focus wins, then the first touch, then the
 * mouse, and when input stops a single inertia jump is applied. Drags are turned from pixels into
 * world units by unit, reduced to vertical movement, and stored as velocity for that jump. After
 * each change SnapPosition pins x to zero and clamps y to minY..maxY, ValidPosition keeps the
 * local position inside bounds, and the local position is saved to the game state while dragging.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour
{
    public static CameraTarget i;

    private Camera camera;

    public float minY;
    public float maxY;
    public Bounds bounds;

    public float inertiaTime;
    public float inertiaMinVelocityY;

    /// <summary>
    /// World distance between two screen points one pixel apart, so a pixel delta times unit gives
    /// world movement.
    /// </summary>
    private float unit;

    private Vector2 lastMousePosition;
    private Vector2 velocity;

    public LandCamera landCamera;

    [HideInInspector]
    public bool isScrolling;

    private Vector3? focus = null;    // focus is where it is snapping to
    public Vector3? Focus
    {
        get => focus;
        set
        {
            focus = value;
            // Clearing Focus also snaps, so a focused position is clamped right after Update
            // applies it.
            if (!value.HasValue)
            {
                SnapPosition();
            }
        }
    }

    private void Awake()
    {
        i = this;
        camera = landCamera.GetComponent<Camera>();
        Vector3 a = camera.ScreenToWorldPoint(new Vector3(0, 0, -landCamera.zOffset));
        Vector3 b = camera.ScreenToWorldPoint(new Vector3(1, 0, -landCamera.zOffset));
        unit = Vector3.Distance(a, b);
    }

    private void Start()
    {
        // A zero vector counts as no saved position.
        if (GameService.GameState.cameraPosition != Vector3.zero)
            Focus = GameService.GameState.cameraPosition;
    }

    private void Update()
    {
        // A pending focus is applied for one frame, and the rest of that frame, including
        // ValidPosition, is skipped.
        if (Focus.HasValue)
        {
            transform.position = Focus.Value;
            Focus = null;
            return;
        }
        else if (Input.touchCount > 0)
        {
            TouchUpdate(Input.GetTouch(0), Time.deltaTime);
        }
        else if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
        {
            MouseUpdate(Time.deltaTime);
        }
        else if (isScrolling)
        {
            isScrolling = false;

            // Inertia is one jump of velocity times inertiaTime, e.g. a velocity.y of 10 with
            // inertiaTime 0.3 moves 3 units; the camera's smoothing spreads the jump out.
            if (Mathf.Abs(velocity.y) >= inertiaMinVelocityY)
                transform.Translate(velocity * inertiaTime);

            SnapPosition();
        }

        ValidPosition();
    }

    private void TouchUpdate(Touch touch, float deltaTime)
    {
        if (!isScrolling && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Began) && VelravexInput.IsPointerNotOverUI())
        {
            isScrolling = true;
            // The target first moves to the world point at screen centre, so dragging starts from
            // what the camera currently shows.
            transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth / 2, camera.pixelHeight / 2, landCamera.zOffset));
            SnapPosition();

            velocity = Vector2.zero;
        }
        else if (isScrolling && touch.phase == TouchPhase.Moved)
        {
            // Scales the touch delta to this frame's time: a 0.016 s frame with a 0.032 s touch
            // delta gives 0.5; zero, NaN or infinite ratios fall back to 1.
            float timeScale = deltaTime / touch.deltaTime;
            if (Mathf.Approximately(timeScale, 0) || float.IsNaN(timeScale) || float.IsInfinity(timeScale))
                timeScale = 1;

            Vector2 move = unit * touch.deltaPosition * timeScale;
            move = NormalizeMove(move);

            transform.Translate(move);

            // Units per second, used for the inertia jump on release.
            velocity = move / deltaTime;
        }

        GameService.GameState.cameraPosition = transform.localPosition;
    }

    private void MouseUpdate(float deltaTime)
    {
        if (!isScrolling && (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0)) && VelravexInput.IsPointerNotOverUI())
        {
            isScrolling = true;
            transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth / 2, camera.pixelHeight / 2, landCamera.zOffset));
            SnapPosition();

            lastMousePosition = Input.mousePosition;
            velocity = Vector2.zero;
        }
        else if (isScrolling && Input.GetMouseButton(0))
        {
            Vector2 mousePos = Input.mousePosition;

            Vector2 move = (mousePos - lastMousePosition) * unit;
            move = NormalizeMove(move);

            transform.Translate(move);

            lastMousePosition = mousePos;
            velocity = move / deltaTime;
        }

        GameService.GameState.cameraPosition = transform.localPosition;
    }

    private Vector2 NormalizeMove(Vector2 move)
    {
        // Vertical-dominant moves keep only y, flipped so content follows the finger: (3, 5) gives
        // (0, -5). Horizontal-dominant moves such as (5, 3) give zero, and ties count as vertical.
        if (Mathf.Abs(move.y) >= Mathf.Abs(move.x))
        {
            move.x = 0;
            move.y *= -1;
        }
        else
        {
            move.x = 0;
            move.y = 0;
        }
        return move;
    }

    private void SnapPosition()
    {
        Vector3 localPos = transform.localPosition;

        localPos.x = 0;
        localPos.y = Mathf.Clamp(localPos.y, minY, maxY);

        transform.localPosition = localPos;
    }

    private void ValidPosition()
    {
        // bounds is tested against the local position, not the world position.
        if (!bounds.Contains(transform.localPosition))
            transform.localPosition = bounds.ClosestPoint(transform.localPosition);
    }
}
