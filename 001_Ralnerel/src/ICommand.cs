/*
 * Contract for a command object run through one parameterless Execute call.
 */
using UnityEngine;

public interface ICommand {
	void Execute();
}
