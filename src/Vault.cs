/*
 * Double-valued vault, read here as the coin balance, taking all its behaviour from
 * BasicDoubleVault.
 */
using UnityEngine;

public class Vault : BasicDoubleVault
{
}
