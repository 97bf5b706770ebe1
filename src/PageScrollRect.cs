using UnityEngine;

/// <summary>
/// Pager for a scroll view: the content "Viewport/Content" is split into pages of equal size and
/// always rests on one of them. Page (h, v) sits h page widths left of and v page heights above
/// the position the content had at the first InitPages.
/// </summary>
public class PageScrollRect : MonoBehaviour {

	public float scroll_time = 0.2f;

	private Vector3 base_position = new Vector3(0,0,0);
	private bool isInitialized = false;

	private int horizontalPages = 1;
	private int verticalPages = 1;
	private int horizontalPageIndex;
	private int verticalPageIndex;

	private Vector3 position0 = new Vector3(0,0,0);
	private Vector3 position1 = new Vector3(0,0,0);
	private float time;
	private bool isScroll = false;


	void Update () {
		if(!isScroll){
			return;
		}
		time -= Time.deltaTime;
		if(time <= 0){
			time = 0;
			isScroll = false;
		}
		// r falls from 1 to 0 and is squared for an ease-out.
		float r = (time <= 0) ? 0 : time / scroll_time;
		r = r * r;
		transform.Find("Viewport/Content").localPosition = position0 + r * position1;
	}

	/// <summary>
	/// Page size is the content size divided by the page counts, so the content must already have
	/// its full size.
	/// </summary>
	Vector3 getPagePosition(int horizontal, int vertical){
		Vector2 size = transform.Find("Viewport/Content").GetComponent<RectTransform>().sizeDelta;
		return base_position + new Vector3(-size.x / horizontalPages * horizontal, size.y / verticalPages * vertical, 0);
	}

	/// <summary>
	/// Sets the page counts and shows page (0, 0) at once.
	/// </summary>
	public void InitPages(int horizontal, int vertical)
	{
		if(!isInitialized){
			base_position = transform.Find("Viewport/Content").localPosition;
			isInitialized = true;
		}
		horizontalPages = Mathf.Max(1, horizontal);
		verticalPages = Mathf.Max(1, vertical);
		horizontalPageIndex = 0;
		verticalPageIndex = 0;
		isScroll = false;
		transform.Find("Viewport/Content").localPosition = getPagePosition(0, 0);
	}

	/// <summary>
	/// Scrolls to page (horizontal, vertical) over scroll_time seconds. Indices outside the pages
	/// are clamped to the nearest page. The page index changes at once.
	/// </summary>
	public void SetPages(int horizontal, int vertical)
	{
		horizontalPageIndex = Mathf.Clamp(horizontal, 0, horizontalPages - 1);
		verticalPageIndex = Mathf.Clamp(vertical, 0, verticalPages - 1);
		Vector3 current = transform.Find("Viewport/Content").localPosition;
		position0 = getPagePosition(horizontalPageIndex, verticalPageIndex);
		position1 = current - position0;
		time = scroll_time;
		isScroll = true;
	}

	public int GetHorizontalPageIndex()
	{
		return horizontalPageIndex;
	}

	public int GetHorizontalPages()
	{
		return horizontalPages;
	}
}
