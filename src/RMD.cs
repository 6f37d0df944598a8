using LitJson;

/// <summary>
/// A game server answer: return code (0 is success), message and data.
/// </summary>
public class RMD
{
	// -1 until an answer sets it, as GameManagerInterface.ret.
	public int rc = -1;
	public string msg;
	public JsonData data;

	public void setRc (int rc)
	{
		this.rc = rc;
	}

	public void setMsg (string msg)
	{
		this.msg = msg;
	}

	public void setData (JsonData data)
	{
		this.data = data;
	}
}
