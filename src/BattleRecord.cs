/*
 * Battle outcome fields: result, starting and ending life states, and lists of enemy and member
 * IDs.
 */
using System.Collections.Generic;
using Game;

public class BattleRecord : BaseRecord
{
    public EFightResult FightResult;
    public ELifeState BeginLifeState;
    public ELifeState EndLifeState;
    public List<int> Enemies = new List<int>();
    public List<int> Members = new List<int>();
}
