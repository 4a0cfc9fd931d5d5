/// <summary>
/// Plain holder pairing a user id with a user name.
/// </summary>
public class MobageUserInfo
{
	public string	m_userId;
	public string	m_userName;
}
