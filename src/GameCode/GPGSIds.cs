/*
 * Google Play Games achievement and leaderboard ids. GM sends them through Social.ReportProgress
 * at 100 percent and through Social.ReportScore.
 */
using UnityEngine;

namespace GameCode
{
public static class GPGSIds
{
    /// <summary>
    /// Sent on victim kills from 50 until the total reaches 150.
    /// </summary>
    public const string achievement_cazador_novel = "YOUR_ACHIEVEMENT_ID_CAZADOR_NOVEL";
    public const string leaderboard_alumnos_matados = "YOUR_LEADERBOARD_ID_ALUMNOS_MATADOS";
    /// <summary>
    /// Receives the player's money at death.
    /// </summary>
    public const string leaderboard_cold_hard_cash = "YOUR_LEADERBOARD_ID_COLD_HARD_CASH";
    public const string achievement_fresco = "YOUR_ACHIEVEMENT_ID_FRESCO";
    public const string leaderboard_pasma_muerta = "YOUR_LEADERBOARD_ID_PASMA_MUERTA";
    public const string achievement_malo_malo = "YOUR_ACHIEVEMENT_ID_MALO_MALO";
    public const string achievement_malote = "YOUR_ACHIEVEMENT_ID_MALOTE";
    public const string achievement_mas_bueno_que_chuck = "YOUR_ACHIEVEMENT_ID_MAS_BUENO";
    public const string achievement_mata_despedidas = "YOUR_ACHIEVEMENT_ID_MATA_DESPEDIDAS";
    public const string achievement_dispara_primero = "YOUR_ACHIEVEMENT_ID_DISPARA_PRIMERO";
    /// <summary>
    /// Receives the session's survival time in milliseconds.
    /// </summary>
    public const string leaderboard_supervivientes_del_apocalipsis = "YOUR_LEADERBOARD_ID_SUPERVIVIENTES";
}
}
