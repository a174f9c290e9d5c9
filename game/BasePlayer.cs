using UnityEngine;
using com.branevia.events;

public class BasePlayer : MonoBehaviour 
{
	//Propriedades
	[HideInInspector]
	public new Rigidbody rigidbody;
	[HideInInspector]
	public new CapsuleCollider collider;
	[HideInInspector]
	public new Transform transform;
	[HideInInspector]
	public new GameObject gameObject;
	
	//Usado para movimento de plataforma
	[HideInInspector]
	public Transform activeGround;
	
	//Declaração das variaveis públicas
	public float gravity = -9.8f; 
	public float jumpPower = 2f; 
	public float height = 2.0f;
	public float radius = 1.0f;
	[HideInInspector]
	public Vector3 movement;
	public bool calculateGround;
	
	//Declaração das variaveis privadas
	private bool _isGrounded;
	private bool _isKinematic;
	
	//Ferramenta para detectar o chão
	public GroundTester groundTester;
	
	//Movimento no eixo X e Z
	[HideInInspector]
	public Vector3 groundMovement
	{
		get
		{
			return new Vector3(movement.x, 0f, movement.z);
		}
		
		set
		{
			movement.x = value.x;
			movement.z = value.z;
		}
	}
	
	//Posição da cabeça
	public Vector3 head
	{
		get
		{
			return transform.position + Vector3.up * height;
		}
		
		set
		{
			transform.position = value - Vector3.up * height;
		}
	}
	
	//Edição da velocidade
	public Vector3 velocity
	{
		get
		{
			return rigidbody.velocity;
		}
		
		set 
		{ 
		}
	}
	
	//Edição da velocidade só no eixo X e Z
	public Vector3 groundVelocity
	{
		get
		{
			return new Vector3(velocity.x, 0f, velocity.z);
		}
		
		set
		{
			velocity = new Vector3(value.x, velocity.y, value.z);
		}
	}
	
	//Edição a variavel que diz se está em movimento
	public bool isMoving
	{
		get
		{
			return (groundMovement != Vector3.zero);
		}
		
		set
		{
			if (!value)
				groundMovement = Vector3.zero;
		}
	}
	
	//Edição da variavel que diz se está no chão ou não
	public bool isGrounded
	{
		get
		{
			return _isGrounded;
		}
		
		set
		{
			_isGrounded = value;
		}
	}
	
	//Edição da variavel que diz se está ou não em modo de "slow motion" (Para pausar o personagem, altera o rigidbody)
	public bool isKinematic
	{
		get
		{
			return _isKinematic;
		}
	
		set
		{
			if (rigidbody != null) 
			{
				_isKinematic = value;
				
				if (_isKinematic)
					movement = Vector3.zero;
				
				rigidbody.isKinematic = value;
			}
		}
	}
	
	//Ferramenta para suportar plataformas moveis
	public bool movingPlatformSupport = false;
	
	//Inicializações
	public virtual void Start()
	{
		gameObject = base.gameObject;
		transform = this.gameObject.transform;
		
		//Inicializa as variaveis para movimento de chão
		activeGround = null;
		
		if(calculateGround == false)
		{
			isGrounded = false;
		}

		//Inicializa as variaveis de rigidbody e colisor
		if ((rigidbody = gameObject.GetComponent<Rigidbody>()) == false) 
		{
			rigidbody = gameObject.AddComponent<Rigidbody>();
			rigidbody.freezeRotation = true;
			rigidbody.detectCollisions = false;
		}
		
		if ((collider = gameObject.GetComponent<CapsuleCollider>()) == false) 
		{
			collider = gameObject.AddComponent<CapsuleCollider>();
			collider.height = height;
			collider.center = new Vector3(0f, height * 0.5f, 0f);
		}
		
		//Adiciona ação nos eventos de pause e runda do jogo
		ActionEngine.instance.OnPauseGame.AddListener((int)AutoGameTypes.PAUSE,
			delegate(BaseEvent ev)
			{
				isKinematic = true;
			}
		);
		
		ActionEngine.instance.OnUnpauseGame.AddListener((int)AutoGameTypes.PAUSE,
			delegate(BaseEvent ev)
			{
				isKinematic = false;
			}
		);
    }
	
	//Calcula posição de uma plataforma de movimento
	private void CalculatePlatformCompensation()
	{
		if (activeGround != null) 
		{
			platformCompensation = activeGround.TransformPoint(currentLocalPosition) - currentGlobalPosition;
		}
		activeGround = null;
	}
	
	//Variaveis temporárias
	private Vector3 inAirDirection;
	private Vector3 currentGlobalPosition;
	private Vector3 currentLocalPosition;
	private Vector3 platformCompensation;
	private float currentSpeed;
	private Vector3 currentDirection;
	private Vector3 cachedVelocity;
	[HideInInspector]public bool oldGroundState;
	
	//Atura a física quando em "slow motion", e calcula movimento organizado da física em relação as frames
	public virtual void Update()
	{
		if(isKinematic == true)
		{
			return;
		}
		
		//Suporte a plataformas moveis
		if(movingPlatformSupport == true)
		{
			platformCompensation = Vector3.zero;
			
			CalculatePlatformCompensation();
		}

		cachedVelocity = velocity;
		currentDirection = movement;
		
		//Calculo de suporte a gravidade e movimento no ar
		if (calculateGround == true && !isGrounded) 
		{
			if (!isMoving) 
			{
				currentDirection *= 0.9f;
			}
			
			if (oldGroundState != _isGrounded && cachedVelocity.y < 0f) 
			{
				movement.y = 0f;
			}
		}
	
		cachedVelocity = new Vector3(currentDirection.x, cachedVelocity.y, currentDirection.z);
		
		//Móvel suport
		if (movingPlatformSupport == true && platformCompensation != Vector3.zero)
		{
			transform.position += platformCompensation;
		}
		
		//Aplica velocidade na física
		rigidbody.velocity = cachedVelocity;

		//GroundTester support
		if(calculateGround == true)
		{
			oldGroundState = _isGrounded;
			_isGrounded = groundTester.IsGrounded(collider);
			activeGround = groundTester.touchedGround;
		}
		
		//Móvel support
		if(movingPlatformSupport == true && activeGround != null)
		{
			currentGlobalPosition = transform.position;
			currentLocalPosition = activeGround.InverseTransformPoint(transform.position);
		}
	}
	
	//Define o movimento no eixo X e Z
	public virtual void Move(Vector3 p_movement)
	{
		movement.x = p_movement.x;
		movement.z = p_movement.z;
	}
		
	//Faz o personagem pular
	public void Jump()
	{
		inAirDirection.x = movement.x;
		inAirDirection.z = movement.z;
		
		rigidbody.velocity = new Vector3(rigidbody.velocity.x, Mathf.Sqrt(2f * jumpPower * Mathf.Abs(gravity)), rigidbody.velocity.z);
	}
}
