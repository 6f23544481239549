/// <summary>
/// The reply to a player report.
/// </summary>
public class ReportUserReponse
{
}
