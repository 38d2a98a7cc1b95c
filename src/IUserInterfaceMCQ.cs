/*
 * Mini-game contract that also receives its MCQSettings through SetData.
 */
using UnityEngine;
public interface IUserInterfaceMCQ : IUserInterfaceMiniGame
{
  void SetData(MCQSettings settings);
}
