/*
 * Plays a particle effect that travels from a map cell to a target on the canvas. ShowParticles
 * passes the cell's and the target's local positions to the ParticleEff component with a 0.5
 * duration; the coroutine instead spawns a prefab at a stored canvas position and tweens it toward
 * a fixed point.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ParticlesCoordinates
{
    public List<Vector2> CellsPositions;
}

public class LevelParticles : SingletonBehaviour<LevelParticles>
{
    public List<ParticlesCoordinates> CellsCoordinates;
    public GameObject ParticlesPrefab;
    public Transform CanvasParentTransform;
    public Transform TargetTransform;
    public ParticleEff MuhammadParticle;

    [ContextMenu("ShowParticles")]
    public void ShowParticles(int cellIndex)
    {
        MuhammadParticle.playEffect(Map.Instance.Cells[cellIndex].transform.localPosition, TargetTransform.localPosition, 0.5f);
    }

    private IEnumerator ShowParticlesCoroutine(int cellIndex)
    {
        var particles = Instantiate(ParticlesPrefab);
        particles.transform.SetParent(CanvasParentTransform);
        // Positions are looked up first by current level, then by cell index, so CellsCoordinates
        // needs an entry per level and each entry a position per cell.
        particles.GetComponent<RectTransform>().anchoredPosition = CellsCoordinates[LevelSystem.Instance.CurrentLevel].CellsPositions[cellIndex];

        particles.GetComponent<ParticleSystem>().Play();

        yield return new WaitForSeconds(0.2f);

        particles.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-113.5f, 300.5f), 1f);

        // The instance is destroyed 10 seconds after spawning, well after the 1-second tween ends.
        Destroy(particles.gameObject, 10f);
    }
}
