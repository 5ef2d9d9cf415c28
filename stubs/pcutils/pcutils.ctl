; Control file of the stand-in for the native address engine (stubs/pcutils): made-up values.
[Data]
File=addresses.txt
Recodes=recodes.txt
Date=20261201

[Registration]
Customer=Example Customer Ltd
Contact=A N Other
Serial=100234
UserInits=ANO
MaxUsers=5
Expiry=20991231
Restricted=

[Options]
PremiseLevel=1
Postzon=1
GeoData=1
Export=1
Batch=1
NLPG=1
PCGrids=1
PCUpdate=1
PerClick=0
MaxTime=30
